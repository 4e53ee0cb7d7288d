/*
 * Shows only the robot model chosen in the parent NetworkShooter's roboSelectedIndex. It collects
 * the children of characterListParent, deactivates all of them and activates the child at that
 * index.
 */
using UnityEngine;

public class PlayerTDModelSelectNet : MonoBehaviour
{
    [SerializeField]
    GameObject characterListParent;
    GameObject[] characterList;
    int index;
    NetworkShooter shooter;

    void Start()
    {
        shooter = GetComponentInParent<NetworkShooter>();
        index = shooter.roboSelectedIndex;
        // For indices above 5, setup stops here and no model is hidden or shown.
        if (index > 5) return;
        // The array is sized to the child count, so index must be below that count.
        characterList = new GameObject[characterListParent.transform.childCount];

        //Save all objects in the character select list in the game
        for (int i = 0; i < characterListParent.transform.childCount; i++)
            characterList[i] = characterListParent.transform.GetChild(i).gameObject;

        //Turn them off so they don't appear
        foreach (GameObject go in characterList)
            go.SetActive(false);

        //Fall back to the first robot for an out-of-range index
        if (index > 5) index = 0;

        //Turn on selected robot
        if (characterList[index])
            characterList[index].SetActive(true);
    }
}
