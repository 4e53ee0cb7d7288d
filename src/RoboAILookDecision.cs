/*
 * Detects the player by sight. A sphere is cast forward from the eyes up to the manager's look
 * range, and Decide returns true only when the nearest collider it hits is tagged Player, which
 * then becomes the chase target.
 */
using UnityEngine;

// Decision to look for the player and ensure the player is in view and isn't obstructed by other things
[CreateAssetMenu(menuName = "PluggableRoboAI/Decisions/Look")]
public class RoboAILookDecision : RoboAIDecision
{
    public override bool Decide(RoboStateController controller)
    {
        bool targetVisible = Look(controller);
        return targetVisible;
    }

    // Perform a sphere cast along the line of sight; the first thing hit must be the player
    bool Look(RoboStateController controller)
    {
        Debug.DrawRay(controller.eyes.position, controller.eyes.forward.normalized * RoboGameManager.instance.lookRange, Color.green);
        // SphereCast reports only the first hit, so any object in front of the player blocks
        // sight.
        if (Physics.SphereCast(controller.eyes.position, RoboGameManager.instance.lookSphereCastRadius, controller.eyes.forward,
            out RaycastHit hit, RoboGameManager.instance.lookRange) && hit.collider.CompareTag("Player"))
        {
            controller.chaseTarget = hit.transform;
            return true;
        }

        return false;
    }
}
