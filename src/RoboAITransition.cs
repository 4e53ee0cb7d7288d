/*
 * Pairs a decision with the states to enter when it returns true or false.
 */
using System;

// Class for transitioning to a state depending on the outcome of a decision
[Serializable]
public class RoboAITransition
{
    public RoboAIDecision decision;
    public RoboAIState trueState;
    public RoboAIState falseState;
}
