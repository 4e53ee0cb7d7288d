/*
 * Shows on the menu which of the five getting-started tasks are done, for the top-down level
 * (scene 1) and for the gyro level (scene 2). SaveManager calls SetValues after its short delay
 * and finds this component through the static instance, which is assigned in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class GSTaskController : MonoBehaviour
{
    public static GSTaskController instance;

    /// <summary>
    /// taskIcons[0] is the not-done icon and taskIcons[1] the done icon, as in GSTaskManager.
    /// </summary>
    [SerializeField]
    private Sprite[] taskIcons;
    [SerializeField]
    private Image[] tdTaskStatusImage;
    [SerializeField]
    private Image[] gyroTaskStatusImage;

    private void Awake()
    {
        instance = this;
    }

    public void SetValues()
    {
        for (int i = 0; i < 5; i++)
        {
            tdTaskStatusImage[i].sprite = SaveManager.Instance.IsGSTDTaskCompleted(i) ? taskIcons[1] : taskIcons[0];
            gyroTaskStatusImage[i].sprite = SaveManager.Instance.IsGSGyroTaskCompleted(i) ? taskIcons[1] : taskIcons[0];
        }
    }
}
