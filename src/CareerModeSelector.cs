/*
 * Switches the career screen between two scroll views, each with its own selection marker. It
 * saves the choice so the next visit reopens the same view.
 */
using UnityEngine;

public class CareerModeSelector : MonoBehaviour
{
    [SerializeField] private GameObject tdScrollView;
    [SerializeField] private GameObject gyroScrollView;

    [SerializeField] private GameObject tdSelectImage;
    [SerializeField] private GameObject gyroSelectImage;

    void Start()
    {
        // Restoring the saved mode reuses the click handlers. Opening the screen therefore also
        // writes the save and plays the click sound, which needs AudioManager.instance to exist.
        if (SaveManager.Instance.state.isTDCareerMode == true)
        {
            OnClickTDMode();
        }
        else
        {
            OnClickGyroMode();
        }
    }

    public void OnClickGyroMode()
    {
        tdScrollView.SetActive(false);
        tdSelectImage.SetActive(false);
        gyroScrollView.SetActive(true);
        gyroSelectImage.SetActive(true);

        SaveManager.Instance.state.isTDCareerMode = false;
        SaveManager.Instance.UpdateStats();
        AudioManager.instance.PlayClickSound();
    }

    public void OnClickTDMode()
    {
        tdScrollView.SetActive(true);
        tdSelectImage.SetActive(true);
        gyroScrollView.SetActive(false);
        gyroSelectImage.SetActive(false);

        SaveManager.Instance.state.isTDCareerMode = true;
        SaveManager.Instance.UpdateStats();
        AudioManager.instance.PlayClickSound();
    }
}
