/*
 * Rebuilds the star display for each level of the currently selected career robot from saved
 * progress. LevelStatus reads careerRoboSelected. For each level it clears that level's count,
 * adds stars through one robot-specific scoring method, then recolors the level's five star slots
 * with SetStars. Each scoring method gives one star for each of tasks 3 and 4 that is completed,
 * plus one to three stars for rounds won. A level's count therefore ranges from 0 to 5, one per
 * star slot. Every Awake overwrites the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetLevelStars : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no duplicate check and no DontDestroyOnLoad, so it refers to the most
    /// recently loaded instance. It compares equal to null once that object's scene unloads.
    /// </summary>
    public static SetLevelStars instance;

    /// <summary>
    /// Holds, for each level index, the five color-bearing star slots that SetStars writes. It
    /// needs at least as many levels as levelStarsCount has entries, and five stars in each.
    /// </summary>
    [SerializeField] public LevelStarsSerialized data;
    /// <summary>
    /// Scratch totals rebuilt on every LevelStatus call. This is a serialized public field, so the
    /// Inspector can override its length, and that length sets how many levels each loop visits.
    /// </summary>
    public int[] levelStarsCount = new int[12];
    /// <summary>
    /// Color for earned stars. As a public serialized field, an Inspector value replaces this white
    /// default.
    /// </summary>
    public Color complete = new Color(1f, 1f, 1f);
    /// <summary>
    /// Color for unearned stars. It stays black unless the Inspector sets another value.
    /// </summary>
    public Color incomplete = new Color(0f, 0f, 0f);
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Recomputes every total from scratch on each call, so it can run again after progress changes
    /// without stale counts carrying over. A selected robot outside 1 to 12 matches no branch and
    /// leaves every star color as it was.
    /// </summary>
    public void LevelStatus()
    {
        //RoboMain Selected
        int selectedCareerRobo = SaveManager.Instance.state.careerRoboSelected;
        //Check Robo 1
        if (selectedCareerRobo == 1)
        {
            //12 Levels of Robo 1
            for (int i = 0; i < levelStarsCount.Length; i++)
            {
                //Reset Stars Count
                levelStarsCount[i] = 0;

                //Check Tasks for Levels
                C09Tasks(i);

                //Set Stars Based on Completed Levels
                SetStars(i);
            }
        }
        // These are separate ifs rather than else-ifs, but each one tests the same saved value, so
        // at most one branch runs per call.
        if (selectedCareerRobo == 2)
        {
            //12 Levels of Robo 2
            for (int i = 0; i < levelStarsCount.Length; i++)
            {
                //Reset Stars Count
                levelStarsCount[i] = 0;

                //Check Tasks for Levels
                C17Tasks(i);

                //Set Stars Based on Completed Levels
                SetStars(i);
            }
        }
        if (selectedCareerRobo == 3)
        {
            //12 Levels of Robo 3
            for (int i = 0; i < levelStarsCount.Length; i++)
            {
                //Reset Stars Count
                levelStarsCount[i] = 0;

                //Check Tasks for Levels
                C33Tasks(i);

                //Set Stars Based on Completed Levels
                SetStars(i);
            }
        }
        if (selectedCareerRobo == 4)
        {
            //12 Levels of Robo 4
            for (int i = 0; i < levelStarsCount.Length; i++)
            {
                //Reset Stars Count
                levelStarsCount[i] = 0;

                //Check Tasks for Levels
                C55Tasks(i);

                //Set Stars Based on Completed Levels
                SetStars(i);
            }
        }
        if (selectedCareerRobo == 5)
        {
            //12 Levels of Robo 5
            for (int i = 0; i < levelStarsCount.Length; i++)
            {
                //Reset Stars Count
                levelStarsCount[i] = 0;

                //Check Tasks for Levels
                C71Tasks(i);

                //Set Stars Based on Completed Levels
                SetStars(i);
            }
        }
        if (selectedCareerRobo == 6)
        {
            //12 Levels of Robo 6
            for (int i = 0; i < levelStarsCount.Length; i++)
            {
                //Reset Stars Count
                levelStarsCount[i] = 0;

                //Check Tasks for Levels
                C90Tasks(i);

                //Set Stars Based on Completed Levels
                SetStars(i);
            }
        }
        // Robots 1 to 6 use the C-prefixed checks and robots 7 to 12 use the S-prefixed ones. The
        // loop body is otherwise the same in every branch.
        if (selectedCareerRobo == 7)
        {
            //12 Levels of Robo 7
            for (int i = 0; i < levelStarsCount.Length; i++)
            {
                //Reset Stars Count
                levelStarsCount[i] = 0;

                //Check Tasks for Levels
                S09Tasks(i);

                //Set Stars Based on Completed Levels
                SetStars(i);
            }
        }
        if (selectedCareerRobo == 8)
        {
            //12 Levels of Robo 8
            for (int i = 0; i < levelStarsCount.Length; i++)
            {
                //Reset Stars Count
                levelStarsCount[i] = 0;

                //Check Tasks for Levels
                S17Tasks(i);

                //Set Stars Based on Completed Levels
                SetStars(i);
            }
        }
        if (selectedCareerRobo == 9)
        {
            //12 Levels of Robo 9
            for (int i = 0; i < levelStarsCount.Length; i++)
            {
                //Reset Stars Count
                levelStarsCount[i] = 0;

                //Check Tasks for Levels
                S33Tasks(i);

                //Set Stars Based on Completed Levels
                SetStars(i);
            }
        }
        if (selectedCareerRobo == 10)
        {
            //12 Levels of Robo 10
            for (int i = 0; i < levelStarsCount.Length; i++)
            {
                //Reset Stars Count
                levelStarsCount[i] = 0;

                //Check Tasks for Levels
                S55Tasks(i);

                //Set Stars Based on Completed Levels
                SetStars(i);
            }
        }
        if (selectedCareerRobo == 11)
        {
            //12 Levels of Robo 11
            for (int i = 0; i < levelStarsCount.Length; i++)
            {
                //Reset Stars Count
                levelStarsCount[i] = 0;

                //Check Tasks for Levels
                S71Tasks(i);

                //Set Stars Based on Completed Levels
                SetStars(i);
            }
        }
        if (selectedCareerRobo == 12)
        {
            //12 Levels of Robo 12
            for (int i = 0; i < levelStarsCount.Length; i++)
            {
                //Reset Stars Count
                levelStarsCount[i] = 0;

                //Check Tasks for Levels
                S90Tasks(i);

                //Set Stars Based on Completed Levels
                SetStars(i);
            }
        }
    }

    //Robo 1 Tasks
    private void C09Tasks(int i)
    {
        //Level Tasks
        if (SaveManager.Instance.Isc09LevelTaskCompleted(i, 3))
        {
            // Tasks 3 and 4 are the only ones that score. Each completed task adds one star,
            // whether or not the other task is done.
            levelStarsCount[i] += 1;
        }
        if (SaveManager.Instance.Isc09LevelTaskCompleted(i, 4))
        {
            levelStarsCount[i] += 1;
        }

        //Level Round Wins
        if (SaveManager.Instance.C09LevelRoundsWin(i) == 1)
        {
            // A round-win value of 1, 2 or 3 adds that many stars; 0 or any other value adds
            // nothing. For example, task 3 done, task 4 not done and 2 rounds won gives 1 + 2 = 3
            // stars.
            levelStarsCount[i] += 1;
        }
        else if (SaveManager.Instance.C09LevelRoundsWin(i) == 2)
        {
            levelStarsCount[i] += 2;
        }
        else if (SaveManager.Instance.C09LevelRoundsWin(i) == 3)
        {
            levelStarsCount[i] += 3;
        }
    }

    //Robo 2 Tasks
    private void C17Tasks(int i)
    {
        //Level Tasks
        if (SaveManager.Instance.Isc17LevelTaskCompleted(i, 3))
        {
            // Same scoring as C09Tasks, but it reads the Isc17 task flags and the C17 round wins
            // for level i.
            levelStarsCount[i] += 1;
        }
        if (SaveManager.Instance.Isc17LevelTaskCompleted(i, 4))
        {
            levelStarsCount[i] += 1;
        }

        //Level Round Wins
        if (SaveManager.Instance.C17LevelRoundsWin(i) == 1)
        {
            // The round-win getter is called again for each else-if, so a level with 3 wins is
            // read three times. The chain picks one case only if every read returns the same
            // value.
            levelStarsCount[i] += 1;
        }
        else if (SaveManager.Instance.C17LevelRoundsWin(i) == 2)
        {
            levelStarsCount[i] += 2;
        }
        else if (SaveManager.Instance.C17LevelRoundsWin(i) == 3)
        {
            levelStarsCount[i] += 3;
        }
    }

    //Robo 3 Tasks
    private void C33Tasks(int i)
    {
        //Level Tasks
        if (SaveManager.Instance.Isc33LevelTaskCompleted(i, 3))
        {
            // Reads the Isc33 task flags and the C33 round wins. The total for the level stays
            // within 0 to 5.
            levelStarsCount[i] += 1;
        }
        if (SaveManager.Instance.Isc33LevelTaskCompleted(i, 4))
        {
            levelStarsCount[i] += 1;
        }

        //Level Round Wins
        if (SaveManager.Instance.C33LevelRoundsWin(i) == 1)
        {
            levelStarsCount[i] += 1;
        }
        else if (SaveManager.Instance.C33LevelRoundsWin(i) == 2)
        {
            levelStarsCount[i] += 2;
        }
        else if (SaveManager.Instance.C33LevelRoundsWin(i) == 3)
        {
            levelStarsCount[i] += 3;
        }
    }

    //Robo 4 Tasks
    private void C55Tasks(int i)
    {
        //Level Tasks
        if (SaveManager.Instance.Isc55LevelTaskCompleted(i, 3))
        {
            // Reads the Isc55 task flags and the C55 round wins for the level at index i, which
            // must be a valid level index for those getters.
            levelStarsCount[i] += 1;
        }
        if (SaveManager.Instance.Isc55LevelTaskCompleted(i, 4))
        {
            levelStarsCount[i] += 1;
        }

        //Level Round Wins
        if (SaveManager.Instance.C55LevelRoundsWin(i) == 1)
        {
            levelStarsCount[i] += 1;
        }
        else if (SaveManager.Instance.C55LevelRoundsWin(i) == 2)
        {
            levelStarsCount[i] += 2;
        }
        else if (SaveManager.Instance.C55LevelRoundsWin(i) == 3)
        {
            levelStarsCount[i] += 3;
        }
    }

    //Robo 5 Tasks
    private void C71Tasks(int i)
    {
        //Level Tasks
        if (SaveManager.Instance.Isc71LevelTaskCompleted(i, 3))
        {
            // Reads the Isc71 task flags and the C71 round wins. It adds to levelStarsCount[i]
            // rather than setting it, so it relies on LevelStatus having reset the count first.
            levelStarsCount[i] += 1;
        }
        if (SaveManager.Instance.Isc71LevelTaskCompleted(i, 4))
        {
            levelStarsCount[i] += 1;
        }

        //Level Round Wins
        if (SaveManager.Instance.C71LevelRoundsWin(i) == 1)
        {
            levelStarsCount[i] += 1;
        }
        else if (SaveManager.Instance.C71LevelRoundsWin(i) == 2)
        {
            levelStarsCount[i] += 2;
        }
        else if (SaveManager.Instance.C71LevelRoundsWin(i) == 3)
        {
            levelStarsCount[i] += 3;
        }
    }

    //Robo 6 Tasks
    private void C90Tasks(int i)
    {
        //Level Tasks
        if (SaveManager.Instance.Isc90LevelTaskCompleted(i, 3))
        {
            // Reads the Isc90 task flags and the C90 round wins. This is the last of the
            // C-prefixed scorers, used for robot 6.
            levelStarsCount[i] += 1;
        }
        if (SaveManager.Instance.Isc90LevelTaskCompleted(i, 4))
        {
            levelStarsCount[i] += 1;
        }

        //Level Round Wins
        if (SaveManager.Instance.C90LevelRoundsWin(i) == 1)
        {
            levelStarsCount[i] += 1;
        }
        else if (SaveManager.Instance.C90LevelRoundsWin(i) == 2)
        {
            levelStarsCount[i] += 2;
        }
        else if (SaveManager.Instance.C90LevelRoundsWin(i) == 3)
        {
            levelStarsCount[i] += 3;
        }
    }
    
    //Robo 7 Tasks
    private void S09Tasks(int i)
    {
        //Level Tasks
        if (SaveManager.Instance.Iss09LevelTaskCompleted(i, 3))
        {
            // First of the S-prefixed scorers, used for robot 7. It reads the Iss09 task flags and
            // the S09 round wins.
            levelStarsCount[i] += 1;
        }
        if (SaveManager.Instance.Iss09LevelTaskCompleted(i, 4))
        {
            levelStarsCount[i] += 1;
        }

        //Level Round Wins
        if (SaveManager.Instance.S09LevelRoundsWin(i) == 1)
        {
            levelStarsCount[i] += 1;
        }
        else if (SaveManager.Instance.S09LevelRoundsWin(i) == 2)
        {
            levelStarsCount[i] += 2;
        }
        else if (SaveManager.Instance.S09LevelRoundsWin(i) == 3)
        {
            levelStarsCount[i] += 3;
        }
    }

    //Robo 8 Tasks
    private void S17Tasks(int i)
    {
        //Level Tasks
        if (SaveManager.Instance.Iss17LevelTaskCompleted(i, 3))
        {
            // Reads the Iss17 task flags and the S17 round wins. As in every scorer, the task
            // stars and the round stars are added independently.
            levelStarsCount[i] += 1;
        }
        if (SaveManager.Instance.Iss17LevelTaskCompleted(i, 4))
        {
            levelStarsCount[i] += 1;
        }

        //Level Round Wins
        if (SaveManager.Instance.S17LevelRoundsWin(i) == 1)
        {
            levelStarsCount[i] += 1;
        }
        else if (SaveManager.Instance.S17LevelRoundsWin(i) == 2)
        {
            levelStarsCount[i] += 2;
        }
        else if (SaveManager.Instance.S17LevelRoundsWin(i) == 3)
        {
            levelStarsCount[i] += 3;
        }
    }

    //Robo 9 Tasks
    private void S33Tasks(int i)
    {
        //Level Tasks
        if (SaveManager.Instance.Iss33LevelTaskCompleted(i, 3))
        {
            // Reads the Iss33 task flags and the S33 round wins. A level with both tasks done and
            // no rounds won scores 2.
            levelStarsCount[i] += 1;
        }
        if (SaveManager.Instance.Iss33LevelTaskCompleted(i, 4))
        {
            levelStarsCount[i] += 1;
        }

        //Level Round Wins
        if (SaveManager.Instance.S33LevelRoundsWin(i) == 1)
        {
            levelStarsCount[i] += 1;
        }
        else if (SaveManager.Instance.S33LevelRoundsWin(i) == 2)
        {
            levelStarsCount[i] += 2;
        }
        else if (SaveManager.Instance.S33LevelRoundsWin(i) == 3)
        {
            levelStarsCount[i] += 3;
        }
    }

    //Robo 10 Tasks
    private void S55Tasks(int i)
    {
        //Level Tasks
        if (SaveManager.Instance.Iss55LevelTaskCompleted(i, 3))
        {
            // Reads the Iss55 task flags and the S55 round wins. A level with no tasks done and 3
            // rounds won scores 3.
            levelStarsCount[i] += 1;
        }
        if (SaveManager.Instance.Iss55LevelTaskCompleted(i, 4))
        {
            levelStarsCount[i] += 1;
        }

        //Level Round Wins
        if (SaveManager.Instance.S55LevelRoundsWin(i) == 1)
        {
            levelStarsCount[i] += 1;
        }
        else if (SaveManager.Instance.S55LevelRoundsWin(i) == 2)
        {
            levelStarsCount[i] += 2;
        }
        else if (SaveManager.Instance.S55LevelRoundsWin(i) == 3)
        {
            levelStarsCount[i] += 3;
        }
    }

    //Robo 11 Tasks
    private void S71Tasks(int i)
    {
        //Level Tasks
        if (SaveManager.Instance.Iss71LevelTaskCompleted(i, 3))
        {
            // Reads the Iss71 task flags and the S71 round wins. Both tasks done plus 3 rounds won
            // gives the maximum of 5.
            levelStarsCount[i] += 1;
        }
        if (SaveManager.Instance.Iss71LevelTaskCompleted(i, 4))
        {
            levelStarsCount[i] += 1;
        }

        //Level Round Wins
        if (SaveManager.Instance.S71LevelRoundsWin(i) == 1)
        {
            levelStarsCount[i] += 1;
        }
        else if (SaveManager.Instance.S71LevelRoundsWin(i) == 2)
        {
            levelStarsCount[i] += 2;
        }
        else if (SaveManager.Instance.S71LevelRoundsWin(i) == 3)
        {
            levelStarsCount[i] += 3;
        }
    }

    //Robo 12 Tasks
    private void S90Tasks(int i)
    {
        //Level Tasks
        if (SaveManager.Instance.Iss90LevelTaskCompleted(i, 3))
        {
            // Reads the Iss90 task flags and the S90 round wins for robot 12, the last branch in
            // LevelStatus.
            levelStarsCount[i] += 1;
        }
        if (SaveManager.Instance.Iss90LevelTaskCompleted(i, 4))
        {
            levelStarsCount[i] += 1;
        }

        //Level Round Wins
        if (SaveManager.Instance.S90LevelRoundsWin(i) == 1)
        {
            levelStarsCount[i] += 1;
        }
        else if (SaveManager.Instance.S90LevelRoundsWin(i) == 2)
        {
            levelStarsCount[i] += 2;
        }
        else if (SaveManager.Instance.S90LevelRoundsWin(i) == 3)
        {
            levelStarsCount[i] += 3;
        }
    }

    /// <summary>
    /// Colors the first count slots with complete and the rest with incomplete. For any count from
    /// 0 to 5 it writes all five slots, so colors left from another robot are overwritten. For
    /// example, a count of 4 leaves only stars[4] incomplete. A count outside 0 to 5 matches no
    /// branch and leaves the slots unchanged.
    /// </summary>
    private void SetStars(int index)
    {
        //Set Sars Based on Tasks Done
        if (levelStarsCount[index] == 0)
        {
            // A level with no progress shows all five slots in the incomplete color.
            data.level[index].stars[0].color = incomplete;
            data.level[index].stars[1].color = incomplete;
            data.level[index].stars[2].color = incomplete;
            data.level[index].stars[3].color = incomplete;
            data.level[index].stars[4].color = incomplete;
        }
        else if (levelStarsCount[index] == 1)
        {
            data.level[index].stars[0].color = complete;
            data.level[index].stars[1].color = incomplete;
            data.level[index].stars[2].color = incomplete;
            data.level[index].stars[3].color = incomplete;
            data.level[index].stars[4].color = incomplete;
        }
        else if (levelStarsCount[index] == 2)
        {
            data.level[index].stars[0].color = complete;
            data.level[index].stars[1].color = complete;
            data.level[index].stars[2].color = incomplete;
            data.level[index].stars[3].color = incomplete;
            data.level[index].stars[4].color = incomplete;
        }
        else if (levelStarsCount[index] == 3)
        {
            data.level[index].stars[0].color = complete;
            data.level[index].stars[1].color = complete;
            data.level[index].stars[2].color = complete;
            data.level[index].stars[3].color = incomplete;
            data.level[index].stars[4].color = incomplete;
        }
        else if (levelStarsCount[index] == 4)
        {
            data.level[index].stars[0].color = complete;
            data.level[index].stars[1].color = complete;
            data.level[index].stars[2].color = complete;
            data.level[index].stars[3].color = complete;
            data.level[index].stars[4].color = incomplete;
        }
        else if (levelStarsCount[index] == 5)
        {
            // Count 5 is the highest the scorers can produce: both tasks done plus three rounds
            // won.
            data.level[index].stars[0].color = complete;
            data.level[index].stars[1].color = complete;
            data.level[index].stars[2].color = complete;
            data.level[index].stars[3].color = complete;
            data.level[index].stars[4].color = complete;
        }
    }
}
