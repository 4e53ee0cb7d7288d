/*
 * Fires the parent PlayerShooterNet's gyro shot repeatedly while a UI pointer is held, spacing
 * shots by that script's fireRate.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class PlayerGyShootBtnNet : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    bool canShoot;
    float timer;
    PlayerShooterNet shooterScript;

    private void Start()
    {
        shooterScript = GetComponentInParent<PlayerShooterNet>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        canShoot = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        canShoot = false;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        // The timer keeps counting while released, so a new press fires at once; a timeScale of
        // zero blocks shooting.
        if (timer >= shooterScript.fireRate && Time.timeScale != 0 && canShoot)
        {
            shooterScript.GyroShoot();

            timer = 0f;
        }
    }
}
