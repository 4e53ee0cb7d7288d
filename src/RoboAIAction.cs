/*
 * Defines Act, what a state does with its robot each frame.
 */
using UnityEngine;

// Base class for all actions
public abstract class RoboAIAction : ScriptableObject
{
    public abstract void Act(RoboStateController controller);
}
