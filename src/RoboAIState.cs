/*
 * One state of the AI: its actions run first, then each transition's decision sends the robot to
 * the transition's true or false state (the controller's remain state keeps the current one).
 */
using UnityEngine;

// A state of the AI robot, made of actions and transitions
[CreateAssetMenu(menuName = "PluggableRoboAI/State")]
public class RoboAIState : ScriptableObject
{
    public RoboAIAction[] actions;
    public RoboAITransition[] transitions;

    public void UpdateState(RoboStateController controller)
    {
        DoActions(controller);
        CheckTransitions(controller);
    }

    private void DoActions(RoboStateController controller)
    {
        for (int i = 0; i < actions.Length; i++)
        {
            actions[i].Act(controller);
        }
    }

    private void CheckTransitions(RoboStateController controller)
    {
        for (int i = 0; i < transitions.Length; i++)
        {
            bool decisionSucceeded = transitions[i].decision.Decide(controller);

            if (decisionSucceeded)
            {
                controller.TransitionToState(transitions[i].trueState);
            }
            else
            {
                controller.TransitionToState(transitions[i].falseState);
            }
        }
    }
}
