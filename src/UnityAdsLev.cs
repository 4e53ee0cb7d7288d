/*
 * Shows a Unity Ads placement and reports how it ended to LevelTaskManager: an ad watched to the
 * end gives the double bonus, and a skipped or failed ad goes to its own handler. Other scripts
 * find it through the static instance, which is set in Awake.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsLev : MonoBehaviour
{
    public static UnityAdsLev instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowAd(string placement)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(placement, options);
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                LevelTaskManager.instance.GetDoubleBonus();
                break;
            case ShowResult.Skipped:
                LevelTaskManager.instance.OnAdSkip();
                break;
            case ShowResult.Failed:
                LevelTaskManager.instance.OnAdError();
                break;
        }
    }
}
