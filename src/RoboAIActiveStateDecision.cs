/*
 * Returns true while the chase target's GameObject is itself active, and false once it has been
 * deactivated.
 */
using UnityEngine;

// Decision to check if the player is still active and not dead
[CreateAssetMenu(menuName = "PluggableRoboAI/Decisions/ActiveState")]
public class RoboAIActiveStateDecision : RoboAIDecision
{
    public override bool Decide(RoboStateController controller)
    {
        return controller.chaseTarget.gameObject.activeSelf;
    }
}
