/*
 * While the robot carries the bomb, takes it to the nearest base A point and plants it there: the
 * pooled bomb is placed under the robot as the player's plant button does, and the manager is told
 * the AI's bomb is planted.
 */
using UnityEngine;

// Action to carry a collected bomb to base A and plant it
[CreateAssetMenu(menuName = "PluggableRoboAI/Actions/PlantBomb")]
public class RoboAIPlantBombAction : RoboAIAction
{
    public override void Act(RoboStateController controller)
    {
        if (controller.bombCollected)
        {
            PlantBomb(controller);
        }
    }

    void PlantBomb(RoboStateController controller)
    {
        Transform basePoint = RoboGameManager.instance.baseA[0];
        foreach (Transform point in RoboGameManager.instance.baseA)
        {
            if (Vector3.Distance(controller.transform.position, point.position) < Vector3.Distance(controller.transform.position, basePoint.position))
                basePoint = point;
        }

        controller.navMeshAgent.SetDestination(basePoint.position);
        controller.navMeshAgent.isStopped = false;

        if (controller.navMeshAgent.remainingDistance <= controller.navMeshAgent.stoppingDistance)
        {
            controller.bombCollected = false;
            RoboGameManager.instance.aiBombPlanted = true;

            Vector3 position = controller.transform.position;
            ObjectsPooler.instance.InstantiatePooledObject("Bomb", new Vector3(position.x, position.y - 1, position.z), Quaternion.identity);
        }
    }
}
