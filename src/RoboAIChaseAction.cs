/*
 * Moves the robot towards its chase target (the player or the bomb).
 */
using UnityEngine;

// Action to go after the chase target
[CreateAssetMenu(menuName = "PluggableRoboAI/Actions/Chase")]
public class RoboAIChaseAction : RoboAIAction
{
    public override void Act(RoboStateController controller)
    {
        Chase(controller);
    }

    void Chase(RoboStateController controller)
    {
        controller.navMeshAgent.SetDestination(controller.chaseTarget.position);
        controller.navMeshAgent.isStopped = false;
    }
}
