/*
 * Scales the health bar by scene build index: below 30 keeps y at 1, otherwise all axes become
 * 0.75.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class PlayerHealthBarSizeNet : MonoBehaviour
{

    void Start()
    {

        if (SceneManager.GetActiveScene().buildIndex < 30)
        {
            transform.localScale = new Vector3(0.75f, 1f, 0.75f);
        }
        else
        {
            transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        }
    }
}
