/*
 * Picks top-down or gyro mode from the scene build index, activating the matching model and
 * retargeting NetworkTransformChild to that mode's rotation transform.
 */
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine;

public class PlayerModeNet : MonoBehaviour
{
    [SerializeField] GameObject TopDown;
    [SerializeField] GameObject Gyro;
    [SerializeField] Transform tdRotTransform, gyRotTransform;
    /// <summary>
    /// PlayerShooterNet reads this after its 0.1 second startup delay to choose its effects and
    /// whether FixedUpdate runs top-down shooting.
    /// </summary>
    [HideInInspector] public bool gyro;


    void Start()
    {
        RoboMode();
    }

    public void RoboMode()
    {
        if (SceneManager.GetActiveScene().buildIndex < 30)
        {

            gyro = false;
            TopDown.SetActive(true);
            Gyro.SetActive(false);

            GetComponent<NetworkTransformChild>().target = tdRotTransform;

        }
        else//if the level is above 30 it means its the gyro scene
        {

            gyro = true;
            TopDown.SetActive(false);
            Gyro.SetActive(true);

            GetComponent<NetworkTransformChild>().target = gyRotTransform;

        }


    }
}
