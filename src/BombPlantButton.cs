/*
 * Press-and-hold UI button that plants a bomb after five seconds of holding. Pointer down arms the
 * countdown only if canPlant is set and RoboTriggerController's plant button is interactable.
 * Update counts down while the button is held, and pointer up cancels. At zero it flags
 * bombPlanted, disables the button and spawns a pooled "Bomb" one unit below robo.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BombPlantButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public static BombPlantButton instance;

    public bool canPlant;
    public bool planting;
    
    public float downTime = 5.0f;

    public Text plantText;


    public GameObject robo;

    void Awake()
    {
        instance = this;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if(canPlant && RoboTriggerController.instance.bombPlantButton.IsInteractable())
        {
            planting = true;
            downTime = 5f;
        }
        else
            planting = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        planting = false;
        plantText.enabled = false;
        plantText.text = string.Empty;
    }

    void Update()
    {
        if(!planting)
            return;

        // The timer only advances while planting is set.
        downTime -= Time.deltaTime;

        BombPlant();
    }

    void BombPlant()
    {
        if(planting)
        {
            plantText.enabled = true;
            plantText.text = "Planting: " + downTime.ToString("00");
        }
        else
        {
            plantText.enabled = false;
            plantText.text = string.Empty;
        }

        if(downTime <= 0)
        {
            downTime = 0;

            RoboTriggerController.instance.bombPlanted = true;
            RoboTriggerController.instance.bombPlantButton.interactable = false;
            // Clearing planting stops Update from calling BombPlant again, so the bomb spawns once
            // per completed hold.
            canPlant = planting = false;

            plantText.text = string.Empty;

            ObjectsPooler.instance.InstantiatePooledObject("Bomb", new Vector3(robo.transform.position.x , robo.transform.position.y - 1, robo.transform.position.z), Quaternion.identity);
        }
    }
}
