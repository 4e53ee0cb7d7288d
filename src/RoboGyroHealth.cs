using UnityEngine;
using UnityEngine.UI;

public class RoboGyroHealth : MonoBehaviour
{
    public Image healthBar;
    private RoboHealth health;
    
    // Start is called before the first frame update
    void Start()
    {
        health = GetComponent<RoboHealth>();
    }

    // Update is called once per frame
    void Update()
    {
        healthBar.fillAmount = health.currentHealth / health.startHealth;
    }
}
