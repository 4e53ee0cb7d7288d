/*
 * Gives the player a limited stock of homing missiles, sized by the selected career level, and
 * tracks one enemy target through this object's trigger collider. Trigger enter and stay calls
 * lock onto the first active collider tagged RoboAI or RoboAIGS while no target is held. Exit, or
 * the target going inactive, clears it again. Each fire press spends one missile, spawns the
 * prefab at this transform and hands it the current target, which may be null.
 */
using UnityEngine;
using UnityEngine.UI;


public class LaunchMissile : MonoBehaviour
{
    [SerializeField] private GameObject missilePrefab;
    [SerializeField] private Text countText;
    [SerializeField] private Button fireButton;
    
    private Transform target;
    /// <summary>
    /// Start overwrites this with the level-based stock, so the initializer only matters before
    /// Start runs.
    /// </summary>
    private int count = 3;
    
    
    void Start()
    {
        // Level bands: below 5 gives 3 missiles, 5 through 8 gives 5, and 9 or more gives 8; for
        // example, level 7 gives 5.
        if (SaveManager.Instance.state.careerRoboLevSelected < 5)
        {
            count = 3;
        }
        
        else if (SaveManager.Instance.state.careerRoboLevSelected >= 5 && SaveManager.Instance.state.careerRoboLevSelected < 9)
        {
            count = 5;
        }
        
        else if (SaveManager.Instance.state.careerRoboLevSelected >= 9)
        {
            count = 8;
        }
        
        fireButton.interactable = true;
        countText.text = count.ToString();
    }

    
    
    
    void FixedUpdate()
    {
        if (target)
        {
            // A target that is disabled while inside the trigger sends no exit call, so it is
            // dropped here to let OnTriggerStay lock onto another.
            if (!target.gameObject.activeInHierarchy)
            {
                target = null;
            }
        }
    }

    
    
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "RoboAI" || other.tag == "RoboAIGS")
        {
            if (other.gameObject.activeInHierarchy && target == null)
            {
                target = other.transform;
            }
        }
    }
    
    
    
    /// <summary>
    /// Stay repeats the enter check so that a new target is picked up once the old one is cleared
    /// while other enemies are already inside.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "RoboAI" || other.tag == "RoboAIGS")
        {
            if (other.gameObject.activeInHierarchy && target == null)
            {
                target = other.transform;
            }
        }
    }
    
    
    
    void OnTriggerExit(Collider other)
    {
        if (target)
        {
            if (target == other.transform)
            {
                target = null;
            }
        }
    }

    
    public void OnClickFire()
    {
        if (count > 0)
        {
            count--;
            // The button turns off when the last missile is spent, going from 1 to 0.
            if (count == 0)
            {
                fireButton.interactable = false;
            }
            countText.text = count.ToString();
            
            var missileClone = Instantiate(missilePrefab, transform.position, transform.rotation);
            // With no target locked this is null, and the missile then keeps flying straight
            // because it only steers when myTarget is set.
            missileClone.GetComponent<MissileProjectile>().myTarget = target;
            
            AudioManager.instance.PlayClickSound();
        }
    }
}
