// AI robots. A level on the engine stand-in: the round manager holding the AI settings (its
// round loop left off), a pool with the bomb and sparks, the player's robot, and an AI robot
// built as its prefab holds it and set up through RoboManager.SetupAI, its states wired as the
// scene's assets are (patrol -> chase on sight or sound, back to patrol when the target is gone).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test calls Level and then Robo, which rebuild the static world from nothing. The fields
/// keep what the asserts need from those setups.
/// </summary>
public class AITests
{
    RoboGameManager manager;
    RoboManager roboManager;
    RoboHealth playerHealth;
    Text timeText;
    /// <summary>
    /// remain is handed to the controller as its remainState, and a transition that names it leaves
    /// the current state as it is.
    /// </summary>
    RoboAIState remain, patrol, chase;

    /// <summary>
    /// The child is parented first and its world position is set afterwards, so offset is added in
    /// world axes to the parent's world position and is not turned by the parent's rotation.
    /// </summary>
    static GameObject Child(GameObject parent, string name, Vector3 offset)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.position = parent.transform.position + offset;
        return child;
    }

    /// <summary>
    /// An unparented marker at height 0, so x and z are its world coordinates. It is used for
    /// waypoints, base points and the spawn point.
    /// </summary>
    static Transform Point(float x, float z)
    {
        Transform point = new GameObject("Point").transform;
        point.position = new Vector3(x, 0, z);
        return point;
    }

    static RoboAITransition When(RoboAIDecision decision, RoboAIState trueState, RoboAIState falseState)
    {
        return new RoboAITransition { decision = decision, trueState = trueState, falseState = falseState };
    }

    /// <summary>
    /// Builds the shared level, where the player's position is the only part a test chooses.
    /// </summary>
    void Level(Vector3 playerAt)
    {
        World.Reset(3);
        World.Add<SaveManager>().state.health = 1000;
        manager = World.Add<RoboGameManager>();
        manager.enabled = false;
        manager.attackRate = 0.5f;
        // This fixes the damage arithmetic: every hit takes 12, so the first test can require the
        // lost health to be a multiple of 12.
        manager.attackDamage = 12;
        manager.moveSpeed = 5f;
        manager.playerMask = LayerMask.GetMask("Player", "Default");
        // The robot's patrol route. Robo passes it to SetupAI, and from the spawn at the origin
        // the first leg runs along +z toward z 30.
        manager.wayPointsForAI = new List<Transform> { Point(0, 30), Point(0, -30) };
        // The bomb test expects the AI's planted bomb to end within 2.5 of (20, -1, 0), near the
        // second of these points.
        manager.baseA = new List<Transform> { Point(-40, 0), Point(20, 0) };

        GameObject bomb = Host.Prefab("Bomb");
        bomb.tag = "PickUpBomb";
        SphereCollider pickUp = bomb.AddComponent<SphereCollider>();
        pickUp.isTrigger = true;
        // A trigger of radius 2.5 around the bomb. The bomb tests place the bomb 8 and 6 units
        // ahead of the robot's spawn.
        pickUp.radius = 2.5f;
        Child(bomb, "Mesh", Vector3.zero).AddComponent<MeshRenderer>();
        BombController bombController = bomb.AddComponent<BombController>();
        bombController.audioEffect = bomb.AddComponent<AudioSource>();
        bombController.audioPickUp = bomb.AddComponent<AudioSource>();
        bombController.timeText = timeText = World.Add<Text>();
        bombController.plantDefuseTimeText = World.Add<Text>();
        // World.Set hands the pool its prefab list by field name: one bomb, and one spark with
        // willGrow set.
        World.Set(World.Add<ObjectsPooler>(), "pooledObjectPrefabs", new[] {
            new Prefab { obj = bomb, pooledAmount = 1 }, new Prefab { obj = Host.Prefab("Spark"), pooledAmount = 1, willGrow = true } });

        GameObject player = new GameObject("Player");
        // The player is kept inactive while its parts are added and is switched on only after
        // slider and fillImage are set, so nothing on it is enabled half built.
        player.SetActive(false);
        player.tag = "Player";
        player.layer = LayerMask.NameToLayer("Player");
        player.transform.position = playerAt;
        player.AddComponent<SphereCollider>().center = new Vector3(0, 1, 0);
        player.AddComponent<RoboTriggerController>();
        playerHealth = player.AddComponent<RoboHealth>();
        playerHealth.slider = World.Add<Slider>();
        playerHealth.fillImage = World.Add<Image>();
        player.SetActive(true);

        remain = ScriptableObject.CreateInstance<RoboAIState>();
        patrol = ScriptableObject.CreateInstance<RoboAIState>();
        chase = ScriptableObject.CreateInstance<RoboAIState>();
        RoboAIDecision listen = ScriptableObject.CreateInstance<RoboAIListenDecision>();
        patrol.actions = new RoboAIAction[] { ScriptableObject.CreateInstance<RoboAIPatrolAction>(), ScriptableObject.CreateInstance<RoboAIPlantBombAction>() };
        // One listen decision object serves both states. Either decision alone moves patrol to
        // chase, and when both fail remain keeps patrol.
        patrol.transitions = new[] { When(ScriptableObject.CreateInstance<RoboAILookDecision>(), chase, remain), When(listen, chase, remain) };
        chase.actions = new RoboAIAction[] { ScriptableObject.CreateInstance<RoboAIChaseAction>(), ScriptableObject.CreateInstance<RoboAIAttackAction>() };
        // Chase lasts while the active-state decision holds and falls back to patrol when it
        // fails. Its listen transition names remain on both sides, so it can never change the
        // state.
        chase.transitions = new[] { When(ScriptableObject.CreateInstance<RoboAIActiveStateDecision>(), remain, patrol), When(listen, remain, remain) };
        // Runs one frame so the level is already under way before a test adds its robot.
        Host.Frame();
    }

    // The AI robot's prefab: body, eyes and gun in front, laser line and particles, health canvas, agent.
    RoboStateController Robo(RoboAIState start)
    {
        GameObject robo = new GameObject("RoboAI");
        // The robot stays inactive until currentState and remainState are set, so the controller
        // is enabled with its states in place.
        robo.SetActive(false);
        robo.tag = "RoboAI";
        // Shootable is the same layer the first test gives the wall that blocks the shot.
        robo.layer = LayerMask.NameToLayer("Shootable");
        robo.AddComponent<SphereCollider>().center = new Vector3(0, 0.5f, 0);
        robo.AddComponent<AudioSource>();
        robo.AddComponent<NavMeshAgent>().stoppingDistance = 2.5f;
        RoboStateController ai = robo.AddComponent<RoboStateController>();
        // Eyes and gun both sit 1 up and 0.6 ahead of the body, so sight and shots start from the
        // same point.
        ai.eyes = Child(robo, "Eyes", new Vector3(0, 1, 0.6f)).transform;
        GameObject gun = Child(robo, "Gun", new Vector3(0, 1, 0.6f));
        gun.AddComponent<LineRenderer>();
        Child(gun, "Particles", Vector3.zero).AddComponent<ParticleSystem>();
        gun.AddComponent<RoboLaserShoot>();
        Child(robo, "Canvas", Vector3.zero).AddComponent<Canvas>();
        ai.currentState = start;
        ai.remainState = remain;
        robo.SetActive(true);
        // The manager wraps the built robot, and SetupAI gives it the level's waypoints. The tests
        // also use it as the handle for DisableControl, EnableControl and Reset.
        roboManager = new RoboManager { roboInstance = robo, playerRoboNumber = 2, spawnPoint = Point(0, 0) };
        roboManager.SetupAI(manager.wayPointsForAI);
        return ai;
    }

    [Fact]
    public void RoboPatrolsSeesChasesAndShootsThePlayer()
    {
        Level(new Vector3(0, 0, 50));
        RoboStateController ai = Robo(patrol);

        Host.Run(1f);
        Assert.Same(patrol, ai.currentState);
        // After one second the robot is still patrolling at about z 5: moveSpeed 5 × 1 s = 5 along
        // the leg toward z 30, with the player at z 50 still unhurt.
        Assert.InRange(ai.transform.position.z, 4.5f, 5.5f);
        Assert.Equal(1000f, playerHealth.currentHealth);

        Host.Run(14f);
        Assert.Same(chase, ai.currentState);
        Assert.Equal("Player", ai.chaseTarget.name);
        float lost = 1000f - playerHealth.currentHealth;
        // The lost health must be whole hits of 12, and 144 to 192 means 12 to 16 hits over the 14
        // seconds.
        Assert.Equal(0f, lost % 12f);
        Assert.InRange(lost, 144f, 192f);

        // a shootable wall between the gun and the player takes the shot
        Transform gun = ai.laserShoot.transform;
        GameObject wall = new GameObject("Wall") { layer = LayerMask.NameToLayer("Shootable") };
        // The wall goes 0.8 along gun.forward with its 2 by 2 face across the line of fire. Shoot
        // is called straight away, so no frame runs in between.
        wall.transform.position = gun.position + gun.forward * 0.8f;
        wall.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.2f);
        float health = playerHealth.currentHealth;
        ai.laserShoot.Shoot();
        Assert.Equal(health, playerHealth.currentHealth);
    }

    [Fact]
    public void RoboTouchingTheBombCarriesItToBaseAAndPlantsIt()
    {
        // The player waits at z -60, behind the spawn, while the bomb lies 8 ahead on the patrol's
        // first leg.
        Level(new Vector3(0, 0, -60));
        RoboStateController ai = Robo(patrol);
        GameObject bomb = ObjectsPooler.instance.InstantiatePooledObject("Bomb", new Vector3(0, 1, 8), Quaternion.identity);

        Host.Run(3f);
        Assert.True(ai.bombCollected);
        Assert.False(bomb.activeSelf);
        Assert.False(manager.aiBombPlanted);

        // Eight more seconds carry the bomb to base A. There it comes back on within 2.5 of (20,
        // -1, 0), and its countdown has started below 30.
        Host.Run(8f);
        Assert.True(manager.aiBombPlanted);
        Assert.False(ai.bombCollected);
        Assert.True(bomb.activeSelf);
        Assert.True(Vector3.Distance(bomb.transform.position, new Vector3(20, -1, 0)) <= 2.5f, bomb.transform.position.ToString());
        Assert.StartsWith("Time Bomb 00:", timeText.text);
        Assert.True(BombController.instance.timeRemaining < 30f);
    }

    [Fact]
    public void RoboNearThePlayersPlantedBombStopsAndDefusesIt()
    {
        Level(new Vector3(0, 0, -60));
        RoboStateController ai = Robo(patrol);
        // Marks the bomb as the player's planted one before it is placed 6 ahead of the spawn.
        RoboTriggerController.instance.bombPlanted = true;
        GameObject bomb = ObjectsPooler.instance.InstantiatePooledObject("Bomb", new Vector3(0, 1, 6), Quaternion.identity);

        Host.Run(2f);
        Assert.True(ai.bombDefusing && ai.navMeshAgent.isStopped);
        Assert.False(manager.aiBombDiffused);
        float stoppedAt = ai.transform.position.z;

        // The robot holds still through 3 more seconds, and the defuse is done by 7 seconds in
        // all, so defusing takes time while the robot is stopped.
        Host.Run(3f);
        Assert.Equal(stoppedAt, ai.transform.position.z);
        Host.Run(2f);
        Assert.True(manager.aiBombDiffused);
        Assert.False(bomb.activeSelf);
        Assert.Equal("Bomb Diffused", timeText.text);
    }

    // A remain transition keeps the state and its countdown; a change restarts it. The round loop's
    // DisableControl pauses the robot, and its reset (off and on) leaves no bomb carried or defused.
    [Fact]
    public void StateRulesAndRoundLoop()
    {
        Level(new Vector3(0, 0, -60));
        RoboAIState search = ScriptableObject.CreateInstance<RoboAIState>();
        search.actions = new RoboAIAction[0];
        // search does nothing by itself. Only the scan decision moves it on to patrol, and while
        // that decision fails, remain keeps search.
        search.transitions = new[] { When(ScriptableObject.CreateInstance<RoboAIScanDecision>(), patrol, remain) };
        RoboStateController ai = Robo(search);

        Host.Run(1.5f);
        Assert.Same(search, ai.currentState);
        Assert.InRange(ai.stateTimeElapsed, 1.45f, 1.55f);
        // Although search has no actions, the robot has turned to a yaw of about 270 after 1.5
        // seconds.
        Assert.InRange(ai.transform.eulerAngles.y, 260f, 280f);
        roboManager.DisableControl();
        Host.Run(2f);
        Assert.Same(search, ai.currentState);
        Assert.InRange(ai.stateTimeElapsed, 1.45f, 1.55f);
        roboManager.EnableControl();
        Host.Run(2f);
        Assert.Same(patrol, ai.currentState);
        // Two enabled seconds later the state is patrol, and the count reads 0 rather than the 1.5
        // + 2 = 3.5 seconds spent in search.
        Assert.Equal(0f, ai.stateTimeElapsed);

        // Both flags are set by hand so that Reset has something to clear.
        ai.bombCollected = ai.bombDefusing = true;
        roboManager.Reset();
        Assert.False(ai.bombCollected || ai.bombDefusing);
    }
}
