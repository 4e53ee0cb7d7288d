/*
 * Lets the player drop up to 15 mines, one per button press, each spawned 1.35 units below this
 * transform with its rotation. The counter text and the button's interactable state follow the
 * remaining stock.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayLandMines : MonoBehaviour
{

    [SerializeField] private GameObject minePrefab;
    [SerializeField] private Text countText;
    [SerializeField] private Button layMineButton;
    private int count = 15;
    
    
    // Start is called before the first frame update
    void Start()
    {
        layMineButton.interactable = true;
        countText.text = count.ToString();
    }

    
    public void OnClickLayMine()
    {
        if (count > 0)
        {
            count--;
            // The button is switched off when the last mine is laid, so a stock of 1 becomes 0 and
            // no more presses are accepted.
            if (count == 0)
            {
                layMineButton.interactable = false;
            }
            countText.text = count.ToString();
            
            Instantiate(minePrefab, new Vector3(transform.position.x, transform.position.y - 1.35f, transform.position.z), transform.rotation);
            AudioManager.instance.PlayClickSound();
        }
    }
}
