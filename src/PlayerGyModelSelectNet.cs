using UnityEngine.Networking;
using UnityEngine;

public class PlayerGyModelSelectNet : MonoBehaviour
{
    [SerializeField] GameObject characterListParent;
    GameObject[] characterList;
    int index;
    NetworkShooter shooter;

    private void Start()
    {
        shooter = GetComponentInParent<NetworkShooter>();


         index = shooter.roboSelectedIndex;

        //regulate top down..this script is parented to the gyro model
        if (index < 6)
        {
            return;
        }

        characterList = new GameObject[characterListParent.transform.childCount];


        for (int i = 0; i < characterListParent.transform.childCount; i++)
        {
            characterList[i] = characterListParent.transform.GetChild(i).gameObject;

        }

        foreach (GameObject go in characterList)
        {
            go.SetActive(false);//deactivate the models
        }



        //since we are using this set up for 6 characters, so far. And the result is 6 to 11 in the robo select..I need to substract 6 to have
        //access to the list above..
        //else the index will give me wrong number and there will be no model spawned
        index -= 6;



        if (characterList[index])
        {

            characterList[index].SetActive(true);

        }

    }
}
