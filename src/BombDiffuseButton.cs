/*
 * Press-and-hold UI button that defuses a bomb after five seconds of holding. Pointer down starts
 * the countdown only when canDefuse is set and RoboTriggerController's defuse button is
 * interactable. Update counts down while the button is held, and releasing it cancels. At zero it
 * flags the bomb as defused on RoboTriggerController and disables the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BombDiffuseButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public static BombDiffuseButton instance;

    public bool canDefuse;
    public bool defusing;
    
    public float downTime = 5.0f;

    public Text defuseText;

    void Awake()
    {
        instance = this;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if(canDefuse && RoboTriggerController.instance.bombDefuseButton.IsInteractable())
        {
            defusing = true;
            // Each new press restarts the full five seconds, so progress from a released hold is
            // lost.
            downTime = 5f;
        }
        else
            defusing = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        defusing = false;
        defuseText.enabled = false;
        defuseText.text = string.Empty;
    }

    void Update()
    {
        if(!defusing)
            return;

        downTime -= Time.deltaTime;

        BombDiffuse();
    }

    void BombDiffuse()
    {
        if(defusing)
        {
            defuseText.enabled = true;
            // The "00" format rounds, so 4.6 seconds left shows as 05.
            defuseText.text = "Defusing: " + downTime.ToString("00");
        }
        else
        {
            defuseText.enabled = false;
            defuseText.text = string.Empty;
        }

        if(downTime <= 0)
        {
            downTime = 0;

            RoboTriggerController.instance.bombDefused = true;
            RoboTriggerController.instance.GSbombDefused = true;
            RoboTriggerController.instance.bombDefuseButton.interactable = false;
            canDefuse = false;    

            defuseText.text = string.Empty;
            
            RoboTriggerController.instance.bombDefused = true;
        }
    }
}
