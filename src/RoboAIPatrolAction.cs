/*
 * Walks the way points the robot was set up with, in order and round again, at the manager's move
 * speed; the next point is taken once the agent is within its stopping distance.
 */
using UnityEngine;

// Action to patrol the way points
[CreateAssetMenu(menuName = "PluggableRoboAI/Actions/Patrol")]
public class RoboAIPatrolAction : RoboAIAction
{
    public override void Act(RoboStateController controller)
    {
        Patrol(controller);
    }

    void Patrol(RoboStateController controller)
    {
        controller.navMeshAgent.speed = RoboGameManager.instance.moveSpeed;
        controller.navMeshAgent.SetDestination(controller.wayPointList[controller.nextWayPoint].position);
        controller.navMeshAgent.isStopped = false;

        if (controller.navMeshAgent.remainingDistance <= controller.navMeshAgent.stoppingDistance)
        {
            controller.nextWayPoint = (controller.nextWayPoint + 1) % controller.wayPointList.Count;
        }
    }
}
