/*
 * Each call stops the NavMesh agent and turns the robot on the spot. It returns the controller's
 * countdown check against the manager's search duration.
 */
using UnityEngine;

// Decision to stop and scan the surroundings
[CreateAssetMenu(menuName = "PluggableRoboAI/Decisions/Scan")]
public class RoboAIScanDecision : RoboAIDecision
{
    public override bool Decide(RoboStateController controller)
    {
        bool noEnemyFound = Scan(controller);
        return noEnemyFound;
    }

    // Stop and turn around until the search duration has elapsed
    bool Scan(RoboStateController controller)
    {
        controller.navMeshAgent.isStopped = true;
        // The turn is scaled by deltaTime, so a speed of 90 gives a full turn in 4 seconds.
        controller.transform.Rotate(0f, RoboGameManager.instance.searchingTurnSpeed * Time.deltaTime, 0f);
        return controller.CheckIfCountDownElapsed(RoboGameManager.instance.searchDuration);
    }
}
