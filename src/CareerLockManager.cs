/*
 * Shows a robot's career entry as unlocked once the saved star total reaches requiredStars. It
 * records the unlock in the save and shows sprites[1] instead of sprites[0].
 */
using UnityEngine;
using UnityEngine.UI;

public class CareerLockManager : MonoBehaviour
{
    [SerializeField] private int roboNumber;
    [SerializeField] private int requiredStars;
    [SerializeField] private Image mainImage;
    [SerializeField] private Sprite[] sprites;
    [SerializeField] private GameObject lockedObj;
    void Start()
    {
        // The comparison is inclusive: with requiredStars at 10, exactly 10 saved stars unlocks
        // the entry.
        if (SaveManager.Instance.state.stars >= requiredStars)
        {
            SaveManager.Instance.UnlockRoboCareer(roboNumber);
            mainImage.sprite = sprites[1];
            lockedObj.SetActive(false);
        }
        else
        {
            mainImage.sprite = sprites[0];
            lockedObj.SetActive(true);
        }
    }
}
