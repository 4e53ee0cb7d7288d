/*
 * Fills the menu's text fields and rank badge from SaveManager.Instance.state. SaveManager calls
 * SetValues after its short delay and finds this component through the static instance, which is
 * assigned in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPlayerValues : MonoBehaviour
{
    public static SetPlayerValues instance;

    public Text playerNameText;
    public Text coinsText;
    public Text spCoinsText;
    public Text starsText;
    public Text multiplayerPointsText;
    public Text multiplayerTicketsText;
    public Text BluePrintText;

    public Image multiRankImage;

    public Sprite[] multiRankSprites;

    private void Awake()
    {
        // Each SetPlayerValues that wakes replaces the previous one, so the most recently woken
        // menu receives the refresh.
        instance = this;
    }

    public void SetValues()
    {
        playerNameText.text = SaveManager.Instance.state.playerName;
        coinsText.text = SaveManager.Instance.state.coins.ToString();
        spCoinsText.text = SaveManager.Instance.state.spCoins.ToString();
        starsText.text = SaveManager.Instance.state.stars.ToString();
        // The "N0" format adds group separators and no decimals, so 12345 shows as 12,345 under an
        // English culture.
        multiplayerPointsText.text = SaveManager.Instance.state.multiplayerPoints.ToString("N0");
        multiplayerTicketsText.text = SaveManager.Instance.state.multiplayerTickets + "/5";
        BluePrintText.text = SaveManager.Instance.state.roboBluePrintCount.ToString();

        // The bands of multiRank choose one of five sprites, so multiRankSprites needs at least
        // five entries. For example, a rank of 300 is above 250 and at most 500, which gives
        // sprite 2, and the start value 1001 gives sprite 4.
        if(SaveManager.Instance.state.multiRank <= 100)
        {
            multiRankImage.sprite = multiRankSprites[0];
        }
        else if(SaveManager.Instance.state.multiRank > 100 && SaveManager.Instance.state.multiRank <= 250)
        {
            multiRankImage.sprite = multiRankSprites[1];
        }
        else if (SaveManager.Instance.state.multiRank > 250 && SaveManager.Instance.state.multiRank <= 500)
        {
            multiRankImage.sprite = multiRankSprites[2];
        }
        else if (SaveManager.Instance.state.multiRank > 500 && SaveManager.Instance.state.multiRank <= 1000)
        {
            multiRankImage.sprite = multiRankSprites[3];
        }
        else if (SaveManager.Instance.state.multiRank > 1000)
        {
            multiRankImage.sprite = multiRankSprites[4];
        }
    }
}
