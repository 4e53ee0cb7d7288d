/*
 * Loads scenes when menu buttons are pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CareerMenuController : MonoBehaviour
{
    public void OnClickGS(int index)
    {
        SceneManager.LoadScene(index);
    }

    public void OnClickLoadLevel()
    {
        if (LevelTaskController.instance.roboMainLevelSelected==1)
        {
            // Sub-level 0 loads build index 3 and sub-level 2 loads index 5. Any
            // roboMainLevelSelected other than 1 loads nothing.
            SceneManager.LoadScene(LevelTaskController.instance.subLevelSelected+3);
        }
    }
}
