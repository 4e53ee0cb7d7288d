/*
 * Fires the robot's laser when the player is in front of the eyes within the manager's attack
 * range, once every attack rate seconds, with the manager's attack damage.
 */
using UnityEngine;

// Action to shoot the player in sight
[CreateAssetMenu(menuName = "PluggableRoboAI/Actions/Attack")]
public class RoboAIAttackAction : RoboAIAction
{
    public override void Act(RoboStateController controller)
    {
        Attack(controller);
    }

    void Attack(RoboStateController controller)
    {
        if (Physics.SphereCast(controller.eyes.position, RoboGameManager.instance.lookSphereCastRadius, controller.eyes.forward,
            out RaycastHit hit, RoboGameManager.instance.attackRange) && hit.collider.CompareTag("Player"))
        {
            if (controller.CheckIfCountDownElapsed(RoboGameManager.instance.attackRate))
            {
                controller.laserShoot.damagePerShot = RoboGameManager.instance.attackDamage;
                controller.laserShoot.Shoot();
                controller.stateTimeElapsed = 0f;
            }
        }
    }
}
