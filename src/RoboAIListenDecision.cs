/*
 * Detects things by proximity: colliders on the player mask within the manager's listen radius of
 * the eyes are checked in the order OverlapSphere returns them. The first collider that matches
 * becomes the chase target, and Decide returns true. A Player always qualifies, a loose bomb
 * qualifies only when none is held or planted, and any collider qualifies once a bomb is planted.
 */
using UnityEngine;

// Decision to detect what is nearby (the player or the bomb)
[CreateAssetMenu(menuName = "PluggableRoboAI/Decisions/Listen")]
public class RoboAIListenDecision : RoboAIDecision
{
    public override bool Decide(RoboStateController controller)
    {
        bool playerHeard = Listen(controller);
        return playerHeard;
    }

    // Check for a nearby player or bomb
    bool Listen(RoboStateController controller)
    {
        // The sphere is centred on the eyes, so all distances are measured from them rather than
        // from the robot's pivot.
        Collider[] hitColliders = Physics.OverlapSphere(controller.eyes.position, RoboGameManager.instance.listenSphereRadius, RoboGameManager.instance.playerMask);
        foreach (var hit in hitColliders)
        {
            if (hit && hit.tag == "Player")
            {
                // Set the player as the target
                controller.chaseTarget = hit.transform;
                return true;
            }
            else if (controller.bombCollected == false && RoboGameManager.instance.aiBombPlanted == false && RoboTriggerController.instance.bombPlanted == false && hit && hit.tag == "PickUpBomb")
            {
                // Pick up the bomb if it's within range
                if (((controller.eyes.position.y - hit.transform.position.y) <= 0.25f) && ((controller.eyes.position.y - hit.transform.position.y) >= -0.25f))
                {
                    // The bomb must be within 0.25 units of eye height, so an eye height of 1.0
                    // accepts a bomb between 0.75 and 1.25.
                    controller.chaseTarget = hit.transform;
                    return true;
                }
            }
            else if (RoboTriggerController.instance.bombPlanted && controller.isActiveAndEnabled)
            {
                // Defuse the bomb if it's planted and the robot is within range
                float distance = Vector3.Distance(controller.eyes.position, hit.transform.position);
                // This branch does not test the tag, so whatever collider reaches it becomes the
                // target.
                controller.chaseTarget = hit.transform;
                // Within 2 units the agent halts, and defusing is flagged on both the controller
                // and the manager.
                if (distance <= 2f)
                {
                    controller.navMeshAgent.isStopped = true;
                    controller.bombDefusing = true;
                    RoboGameManager.instance.aiBombDefusing = true;
                }

                return true;
            }
        }

        return false;
    }
}
