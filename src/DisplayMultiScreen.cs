/*
 * On every physics step, shows the assigned panels while the active scene is named MultiplayerMenu
 * and hides them in any other scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DisplayMultiScreen : MonoBehaviour
{
    [SerializeField]
    private GameObject[] multiScreen;

    /// <summary>
    /// Polling from FixedUpdate means the panels follow a scene change within one physics step,
    /// without any load callback.
    /// </summary>
    private void FixedUpdate()
    {
        if (SceneManager.GetActiveScene().name == "MultiplayerMenu")
        {
            for (int count = 0; count < multiScreen.Length; count++)
            {
                multiScreen[count].SetActive(true);
            }
        }
        else
        {
            for (int count = 0; count < multiScreen.Length; count++)
            {
                multiScreen[count].SetActive(false);
            }
        }
    }

}
