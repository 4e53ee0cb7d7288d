/*
 * Defines Decide, whose true or false result a transition maps to a next state.
 */
using UnityEngine;

// Base class for all decisions
public abstract class RoboAIDecision : ScriptableObject
{
    public abstract bool Decide(RoboStateController controller);
}
