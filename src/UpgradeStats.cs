/*
 * Shows and buys the fire-rate, damage and health upgrades of the robot selected in the save
 * state. GetStats reads the selected robot index and its three saved upgrade levels. It then looks
 * up the current tier, next tier and cost in that robot's asset on the character selection script,
 * and fills each stat's texts, sliders, coin icon and buy button. The click handlers use the
 * level, cost and index that the last GetStats call cached in fields, so GetStats must run before
 * any upgrade button is pressed. A purchase deducts currency, raises the saved level, then calls
 * GetStats again to redraw the panel with the new tier.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeStats : MonoBehaviour
{
    [Header("Texts")]
    public Text currentFireRateText;
    public Text newFireRateText;
    public Text currentDamageText;
    public Text newDamageText;
    public Text currentHealthText;
    public Text newHealthText;
    public Text fireRateLevelText;
    public Text damageLevelText;
    public Text healthLevelText;
    public Text fireRateCostText;
    public Text damageCostText;
    public Text healthCostText;

    [Header("Sliders")]
    public Slider currentFireRateSlider;
    public Slider newFireRateSlider;
    public Slider currentDamageSlider;
    public Slider newDamageSlider;
    public Slider currentHealthSlider;
    public Slider newHealthSlider;

    [Header("Coins")]
    public GameObject coinImage1;
    public GameObject coinImage2;
    public GameObject coinImage3;
    public GameObject spCoinImage1;
    public GameObject spCoinImage2;
    public GameObject spCoinImage3;

    [Header("Buttons")]
    public GameObject button1;
    public GameObject button2;
    public GameObject button3;

    /// <summary>
    /// Values cached by GetStats. The new values are only refreshed for stats below level 5; at
    /// level 5 they keep whatever they held before.
    /// </summary>
    private float currentFireRate, newFireRate, currentDamage, newDamage, currentHealth, newHealth;
    /// <summary>
    /// Saved levels, robot index and next-tier costs as last read by GetStats. The click handlers
    /// branch and charge on these cached copies rather than re-reading the save state.
    /// </summary>
    private int fireRateLevel, damageLevel, healthLevel, index, firerateUpgradeCost, damageUpgradeCost, healthUpgradeCost;

    /// <summary>
    /// Supplies roboAsset, whose per-robot update arrays are indexed by upgrade level, and
    /// refreshes the robot profiles after a purchase.
    /// </summary>
    [SerializeField]
    private CharacterSelection characterSelectionScript;

    /// <summary>
    /// Levels run from 0 to 5, and 5 is treated as maxed. Below 5 the arrays are read at level + 1,
    /// so each stat's update array needs six entries to reach level 5 without an index error.
    /// </summary>
    public void GetStats()
    {
        // One saved index selects both the per-robot level arrays and the roboAsset entry, so both
        // must list the robots in the same order.
        index = SaveManager.Instance.state.roboSelectedIndex;
        fireRateLevel = SaveManager.Instance.state.firerateUpdateLevel[index];
        damageLevel = SaveManager.Instance.state.damageUpdateLevel[index];
        healthLevel = SaveManager.Instance.state.healthUpdateLevel[index];

        // The current value comes from the tier matching the saved level; for example, damage
        // level 2 reads damageUpdates[2].damage.
        currentFireRate = characterSelectionScript.roboAsset[index].firerateUpdates[fireRateLevel].firerate;
        currentDamage = characterSelectionScript.roboAsset[index].damageUpdates[damageLevel].damage;
        currentHealth = characterSelectionScript.roboAsset[index].healthUpdates[healthLevel].health;

        // Level 5 has no next tier, so neither the cost nor the new value is read.
        if (fireRateLevel == 5)
        {
            SetStatsFirerateLevel5();
        }
        else
        {
            // Next tier's coin cost and value; for example, level 3 reads firerateUpdates[4].
            firerateUpgradeCost = characterSelectionScript.roboAsset[index].firerateUpdates[fireRateLevel + 1].coinCost;
            newFireRate = characterSelectionScript.roboAsset[index].firerateUpdates[fireRateLevel + 1].firerate;
            SetStatsFireRate();
        }

        if (damageLevel == 5)
        {
            SetStatsDamageLevel5();
        }
        else
        {
            damageUpgradeCost = characterSelectionScript.roboAsset[index].damageUpdates[damageLevel + 1].coinCost;
            newDamage = characterSelectionScript.roboAsset[index].damageUpdates[damageLevel + 1].damage;
            SetStatsDamage();
        }

        if (healthLevel == 5)
        {
            SetStatsHealthLevel5();
        }
        else
        {
            healthUpgradeCost = characterSelectionScript.roboAsset[index].healthUpdates[healthLevel + 1].coinCost;
            newHealth = characterSelectionScript.roboAsset[index].healthUpdates[healthLevel + 1].health;
            SetStatsHealth();
        }
    }

    /// <summary>
    /// Maxed display: the value moves to the right-hand text, the new slider empties, and the buy
    /// button is hidden so no further purchase can start from this panel.
    /// </summary>
    void SetStatsFirerateLevel5()
    {
        currentFireRateText.text = string.Empty;
        // The fill is the inverse of the interval, on the same scale as the other levels, so a
        // shorter interval fills more; for example, 0.14 / 0.2 gives 0.7.
        currentFireRateSlider.value = 0.14f / currentFireRate;
        newFireRateText.text = currentFireRate.ToString() + "s";
        newFireRateSlider.value = 0f;
        fireRateLevelText.text = "LVL " + fireRateLevel;
        button1.SetActive(false);
    }

    void SetStatsDamageLevel5()
    {
        currentDamageText.text = string.Empty;
        // Damage and health pass the raw value to the slider, which clamps it to its own min and
        // max, so the scene's slider range must cover the tier values.
        currentDamageSlider.value = currentDamage;
        newDamageText.text = currentDamage.ToString();
        newDamageSlider.value = 0f;
        damageLevelText.text = "LVL " + damageLevel;
        button2.SetActive(false);
    }

    void SetStatsHealthLevel5()
    {
        currentHealthText.text = string.Empty;
        currentHealthSlider.value = currentHealth;
        newHealthText.text = currentHealth.ToString();
        newHealthSlider.value = 0f;
        healthLevelText.text = "LVL " + healthLevel;
        button3.SetActive(false);
    }

    /// <summary>
    /// Draws a stat that can still be upgraded: current value, next value after "&gt;", level and
    /// cost. It also re-shows the button that the maxed display hides.
    /// </summary>
    void SetStatsFireRate()
    {
        button1.SetActive(true);
        currentFireRateText.text = currentFireRate.ToString() + "s";
        // A shorter interval gives a fuller bar; for example, 0.14 / 0.2 gives 0.7.
        currentFireRateSlider.value = 0.14f / currentFireRate;
        newFireRateText.text = "> " + newFireRate.ToString() + "s";
        newFireRateSlider.value = 0.14f / newFireRate;
        fireRateLevelText.text = "LVL " + fireRateLevel;
        fireRateCostText.text = firerateUpgradeCost.ToString();
        // The step from level 4 to 5 is paid in special coins, so the special coin icon replaces
        // the normal one. OnClickFireRateUpgrade makes the same level-4 check to choose the
        // currency.
        if (fireRateLevel == 4)
        {
            coinImage1.SetActive(false);
            spCoinImage1.SetActive(true);
        }
        else
        {
            coinImage1.SetActive(true);
            spCoinImage1.SetActive(false);
        }
    }

    /// <summary>
    /// Same layout as SetStatsFireRate, but both sliders show the raw damage values.
    /// </summary>
    void SetStatsDamage()
    {
        button2.SetActive(true);
        currentDamageText.text = currentDamage.ToString();
        currentDamageSlider.value = currentDamage;
        newDamageText.text = "> " + newDamage.ToString();
        newDamageSlider.value = newDamage;
        damageLevelText.text = "LVL " + damageLevel;
        damageCostText.text = damageUpgradeCost.ToString();
        // Level 4 shows the special coin icon, matching the currency that OnClickDamageUpgrade
        // charges at that level.
        if (damageLevel == 4)
        {
            coinImage2.SetActive(false);
            spCoinImage2.SetActive(true);
        }
        else
        {
            coinImage2.SetActive(true);
            spCoinImage2.SetActive(false);
        }
    }

    void SetStatsHealth()
    {
        button3.SetActive(true);
        currentHealthText.text = currentHealth.ToString();
        currentHealthSlider.value = currentHealth;
        newHealthText.text = "> " + newHealth.ToString();
        newHealthSlider.value = newHealth;
        healthLevelText.text = "LVL " + healthLevel;
        healthCostText.text = healthUpgradeCost.ToString();
        // Level 4 shows the special coin icon, matching the currency that OnClickHealthUpgrade
        // charges at that level.
        if (healthLevel == 4)
        {
            coinImage3.SetActive(false);
            spCoinImage3.SetActive(true);
        }
        else
        {
            coinImage3.SetActive(true);
            spCoinImage3.SetActive(false);
        }
    }

    /// <summary>
    /// Buys the next fire-rate tier using the level and cost cached by the last GetStats. The
    /// level-4 step charges spCoins and every other step charges coins. With too little currency, a
    /// fail sound plays and nothing changes.
    /// </summary>
    public void OnClickFireRateUpgrade()
    {
        if (fireRateLevel == 4)
        {
            if (SaveManager.Instance.state.spCoins >= firerateUpgradeCost)
            {
                // Currency is deducted and the saved level raised before GetStats, because
                // GetStats rereads the level from the save state. Reversing the order would redraw
                // the old tier.
                SaveManager.Instance.state.spCoins = SaveManager.Instance.state.spCoins - firerateUpgradeCost;
                currentFireRate = newFireRate;
                SaveManager.Instance.state.firerateUpdateLevel[index] = SaveManager.Instance.state.firerateUpdateLevel[index] + 1;
                characterSelectionScript.GetSelectedRoboProfile();
                GetStats();
                AudioManager.instance.PlayGiftSound();
                // UpdateStats runs only after the state has changed. The selection script then
                // refreshes its profiles so they reflect the new level.
                SaveManager.Instance.UpdateStats();
                characterSelectionScript.GetSelectedRoboProfile();
                characterSelectionScript.GetRoboProfile();
            }
            else
            {
                AudioManager.instance.PlayFailSound();
                return;
            }
        }
        else
        {
            if (SaveManager.Instance.state.coins >= firerateUpgradeCost)
            {
                SaveManager.Instance.state.coins = SaveManager.Instance.state.coins - firerateUpgradeCost;
                currentFireRate = newFireRate;
                SaveManager.Instance.state.firerateUpdateLevel[index] = SaveManager.Instance.state.firerateUpdateLevel[index] + 1;
                characterSelectionScript.GetSelectedRoboProfile();
                GetStats();
                AudioManager.instance.PlayGiftSound();
                SaveManager.Instance.UpdateStats();
                characterSelectionScript.GetSelectedRoboProfile();
                characterSelectionScript.GetRoboProfile();
            }
            else
            {
                AudioManager.instance.PlayFailSound();
                return;
            }
        }
    }

    /// <summary>
    /// Same flow as OnClickFireRateUpgrade for damage: spCoins at level 4, coins otherwise, with
    /// the state changed before GetStats redraws.
    /// </summary>
    public void OnClickDamageUpgrade()
    {
        if (damageLevel == 4)
        {
            if (SaveManager.Instance.state.spCoins >= damageUpgradeCost)
            {
                SaveManager.Instance.state.spCoins = SaveManager.Instance.state.spCoins - damageUpgradeCost;
                currentDamage = newDamage;
                SaveManager.Instance.state.damageUpdateLevel[index] += 1;
                characterSelectionScript.GetSelectedRoboProfile();
                GetStats();
                AudioManager.instance.PlayGiftSound();
                SaveManager.Instance.UpdateStats();
                characterSelectionScript.GetSelectedRoboProfile();
                characterSelectionScript.GetRoboProfile();
            }
            else
            {
                AudioManager.instance.PlayFailSound();
                return;

            }
        }
        else
        {
            if (SaveManager.Instance.state.coins >= damageUpgradeCost)
            {
                SaveManager.Instance.state.coins = SaveManager.Instance.state.coins - damageUpgradeCost;
                currentDamage = newDamage;
                SaveManager.Instance.state.damageUpdateLevel[index] += 1;
                GetStats();
                AudioManager.instance.PlayGiftSound();
                SaveManager.Instance.UpdateStats();
                characterSelectionScript.GetSelectedRoboProfile();
                characterSelectionScript.GetRoboProfile();
            }
            else
            {
                AudioManager.instance.PlayFailSound();
                return;
            }
        }
    }

    /// <summary>
    /// Same flow as OnClickFireRateUpgrade for health: spCoins at level 4, coins otherwise, with
    /// the state changed before GetStats redraws.
    /// </summary>
    public void OnClickHealthUpgrade()
    {
        if (healthLevel == 4)
        {
            if (SaveManager.Instance.state.spCoins >= healthUpgradeCost)
            {
                SaveManager.Instance.state.spCoins = SaveManager.Instance.state.spCoins - healthUpgradeCost;
                currentHealth = newHealth;
                SaveManager.Instance.state.healthUpdateLevel[index] += 1;
                GetStats();
                AudioManager.instance.PlayGiftSound();
                SaveManager.Instance.UpdateStats();
                characterSelectionScript.GetSelectedRoboProfile();
                characterSelectionScript.GetRoboProfile();
            }
            else
            {
                AudioManager.instance.PlayFailSound();
                return;
            }
        }
        else
        {
            if (SaveManager.Instance.state.coins >= healthUpgradeCost)
            {
                SaveManager.Instance.state.coins = SaveManager.Instance.state.coins - healthUpgradeCost;
                currentHealth = newHealth;
                SaveManager.Instance.state.healthUpdateLevel[index] += 1;
                GetStats();
                AudioManager.instance.PlayGiftSound();
                SaveManager.Instance.UpdateStats();
                characterSelectionScript.GetSelectedRoboProfile();
                characterSelectionScript.GetRoboProfile();
            }
            else
            {
                AudioManager.instance.PlayFailSound();
                return;

            }
        }
    }
}
