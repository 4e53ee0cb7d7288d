/*
 * Runs an AI robot: each frame, while enabled and set up as active, its current state does its
 * actions and then picks the next state. Holds what the actions and decisions share: the eyes, the
 * chase target, the NavMesh agent, the way points, the robot's laser and the bomb flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

// Runs the AI robot's states
public class RoboStateController : MonoBehaviour
{
    public RoboAIState currentState;
    public RoboAIState remainState;
    public Transform eyes;

    [HideInInspector] public NavMeshAgent navMeshAgent;
    [HideInInspector] public RoboLaserShoot laserShoot;
    [HideInInspector] public List<Transform> wayPointList;
    [HideInInspector] public int nextWayPoint;
    [HideInInspector] public Transform chaseTarget;
    [HideInInspector] public float stateTimeElapsed;
    [HideInInspector] public bool bombCollected;
    [HideInInspector] public bool bombDefusing;

    private bool aiActive;

    void Awake()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        laserShoot = GetComponentInChildren<RoboLaserShoot>();
    }

    // The round reset switches the robot off and on, so a bomb carried or being defused is not
    // carried into the next round
    void OnEnable()
    {
        bombCollected = false;
        bombDefusing = false;
    }

    public void SetupAI(bool aiActivationFromRoboManager, List<Transform> wayPointsFromRoboManager)
    {
        wayPointList = wayPointsFromRoboManager;
        aiActive = aiActivationFromRoboManager;
    }

    void Update()
    {
        if (!aiActive)
            return;

        currentState.UpdateState(this);
    }

    public void TransitionToState(RoboAIState nextState)
    {
        if (nextState != remainState)
        {
            currentState = nextState;
            OnExitState();
        }
    }

    // Counts up the time spent in the current state; true once it reaches the duration
    public bool CheckIfCountDownElapsed(float duration)
    {
        stateTimeElapsed += Time.deltaTime;
        return (stateTimeElapsed >= duration);
    }

    private void OnExitState()
    {
        stateTimeElapsed = 0;
    }
}
