/*
 * Holds every robot's upgrade tiers and turns the selected robot's saved upgrade levels into the
 * fire rate, damage and health that the levels read from the save state. roboAsset lists the
 * robots in roboSelectedIndex order, and each stat's tier array is indexed by upgrade level 0 to
 * 5. UpgradeStats reads the tiers and calls both profile methods after a purchase; Start fills
 * the save state and the texts once the selection screen wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelection : MonoBehaviour
{
    [System.Serializable]
    public class FirerateUpdate
    {
        public float firerate;
        public int coinCost;
    }

    [System.Serializable]
    public class DamageUpdate
    {
        public float damage;
        public int coinCost;
    }

    [System.Serializable]
    public class HealthUpdate
    {
        public float health;
        public int coinCost;
    }

    [System.Serializable]
    public class RoboAsset
    {
        public FirerateUpdate[] firerateUpdates;
        public DamageUpdate[] damageUpdates;
        public HealthUpdate[] healthUpdates;
    }

    public RoboAsset[] roboAsset;

    [Header("Profile Texts")]
    public Text fireRateText;
    public Text damageText;
    public Text healthText;

    void Start()
    {
        GetSelectedRoboProfile();
        GetRoboProfile();
    }

    /// <summary>
    /// Writes the selected robot's values at its saved upgrade levels into the save state, where
    /// RoboController, RoboHealth and ReviveHealth read them in play.
    /// </summary>
    public void GetSelectedRoboProfile()
    {
        int index = SaveManager.Instance.state.roboSelectedIndex;
        SaveManager.Instance.state.fireRate = roboAsset[index].firerateUpdates[SaveManager.Instance.state.firerateUpdateLevel[index]].firerate;
        SaveManager.Instance.state.damage = roboAsset[index].damageUpdates[SaveManager.Instance.state.damageUpdateLevel[index]].damage;
        SaveManager.Instance.state.health = roboAsset[index].healthUpdates[SaveManager.Instance.state.healthUpdateLevel[index]].health;
    }

    /// <summary>
    /// Shows the selected robot's profile, in the units UpgradeStats uses.
    /// </summary>
    public void GetRoboProfile()
    {
        int index = SaveManager.Instance.state.roboSelectedIndex;
        fireRateText.text = roboAsset[index].firerateUpdates[SaveManager.Instance.state.firerateUpdateLevel[index]].firerate.ToString() + "s";
        damageText.text = roboAsset[index].damageUpdates[SaveManager.Instance.state.damageUpdateLevel[index]].damage.ToString();
        healthText.text = roboAsset[index].healthUpdates[SaveManager.Instance.state.healthUpdateLevel[index]].health.ToString();
    }
}
