/*
 * Scene UI handlers for toggling a map camera and pausing gameplay. Pause freezes time by setting
 * Time.timeScale to 0, and resume sets it back to 1; each plays a sound first.
 */
using UnityEngine;

public class CareerLevelButtons : MonoBehaviour
{
    public Camera map;
    public GameObject pausePanel;

    void Start()
    {
        map.enabled = false;
        pausePanel.SetActive(false);
    }

    public void ToggleMap()
    {
        AudioManager.instance.PlayClickSound();
        map.enabled = !map.enabled;
    }

    public void OnClickPause()
    {
        AudioManager.instance.PlayWhooshSound();
        pausePanel.SetActive(true);
        Time.timeScale = 0;   
    }

    public void OnClickResume()
    {
        AudioManager.instance.PlaySelectSound();
        pausePanel.SetActive(false);
        Time.timeScale = 1;   
    }
}
