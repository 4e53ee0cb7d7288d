// The getting-started (scene 1 top-down, 2 gyro) and career (scene 3 on) levels on
// the engine stand-in, built as a level scene holds them: the save manager and audio from the menu, the
// pool, the robot selector with the player's and the AI robots' prefabs, the round manager and its UI, the
// bases, the task manager. Frames run by the host; sticks and buttons are touched as a finger would.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Console.Error is redirected into this writer by Menu, and every test that calls Menu or
    /// Level ends by asserting it is still empty, so any error the game code writes fails the test.
    /// </summary>
    System.IO.StringWriter errors;
    SaveManager save;
    RoboGameManager game;
    GameObject player;
    Transform baseA, baseB;

    /// <summary>
    /// Places the child relative to the parent's world position rather than leaving it at the
    /// parent's origin. For example, GunEnd ends up 1 up and 1.2 ahead of the turret.
    /// </summary>
    static GameObject Child(GameObject parent, string name, Vector3 offset)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.position = parent.transform.position + offset;
        return child;
    }

    static GameObject At(string name, float x, float z, string tag = "Untagged", string layer = "Default")
    {
        // The layer is looked up by name, so the "Default", "Player" and "Shootable" layers must
        // exist on the engine for the object to land on the intended layer.
        GameObject go = new GameObject(name) { tag = tag, layer = LayerMask.NameToLayer(layer) };
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    static void Trigger(GameObject go, float radius)
    {
        // Gives the object a trigger sphere so that trigger contacts, not solid collisions, drive
        // pads, pickups, bases and ranges. The radius is in the object's own units.
        SphereCollider c = go.AddComponent<SphereCollider>();
        c.isTrigger = true;
        c.radius = radius;
    }

    // Added to an inactive object, filled as its scene does (every unset UI field gets its own object),
    // then woken.
    static T Scene<T>(GameObject go = null, Action<T> set = null) where T : Component
    {
        go = go ?? new GameObject(typeof(T).Name);
        bool active = go.activeSelf;
        go.SetActive(false);
        T c = go.AddComponent<T>();
        // Walks from T up its base classes to MonoBehaviour, reading each level's own fields only,
        // so private fields of base classes are reached too.
        for (Type t = typeof(T); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Type ft = f.FieldType;
                // Only fields still null are filled, so values the component sets for itself in
                // its declaration are kept. Anything `set` assigns afterwards replaces what was
                // filled here.
                if ((object)f.GetValue(c) != null) continue;
                // GameObject fields get a fresh object each. Graphic or Selectable fields get the
                // component on a new object of the field's name. Sprite arrays get two sprites,
                // Image arrays five images and AudioClip arrays one clip. An AudioSource field
                // reuses one added to the same object.
                if (ft == typeof(GameObject)) f.SetValue(c, new GameObject(f.Name));
                else if (typeof(Graphic).IsAssignableFrom(ft) || typeof(Selectable).IsAssignableFrom(ft)) f.SetValue(c, new GameObject(f.Name).AddComponent(ft));
                else if (ft == typeof(Sprite[])) f.SetValue(c, new[] { new Sprite(), new Sprite() });
                else if (ft == typeof(Image[])) f.SetValue(c, Many(5, i => new GameObject("Image").AddComponent<Image>()));
                else if (ft == typeof(AudioClip[])) f.SetValue(c, new[] { new AudioClip() });
                else if (ft == typeof(AudioSource)) f.SetValue(c, go.AddComponent<AudioSource>());
            }
        // Runs after the automatic filling, so a test can override any filled field or tune prefab
        // state before wake-up.
        if (set != null) set(c);
        go.SetActive(active);
        return c;
    }

    static T[] Many<T>(int n, Func<int, T> make)
    {
        T[] all = new T[n];
        // `make` receives the index, which the callers use to space objects out, such as spawn
        // points 10 apart.
        for (int i = 0; i < n; i++) all[i] = make(i);
        return all;
    }

    static T F<T>(object o, string field)
    {
        // Reads a field by name whether public or not. A misspelled name makes GetField return
        // null, and the call then throws NullReferenceException instead of returning a default.
        return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
    }

    static string Text(object o, string field) { return F<Text>(o, field).text; }

    static PointerEventData Touch(Component stick, float x, float y)
    {
        // The touch is an offset from the stick's own position, so (0, 50) on a stick at (200,
        // 200) presses at (200, 250), the top edge of the 100-unit background.
        Vector3 at = stick.transform.position;
        return new PointerEventData { position = new Vector2(at.x + x, at.y + y) };
    }

    // An on-screen stick: its 100 x 100 background at (200, 200).
    static T Stick<T>() where T : Component
    {
        // Each stick gets its own background object placed at the same spot. That is why Touch
        // offsets are the same for every stick.
        Image bg = new GameObject(typeof(T).Name).AddComponent<Image>();
        bg.transform.position = new Vector3(200, 200, 0);
        bg.rectTransform.sizeDelta = new Vector2(100, 100);
        // The stick component sits on the background object itself, and its "bgImage" field is
        // pointed at that background before it wakes.
        return Scene<T>(bg.gameObject, j => World.Set(j, "bgImage", bg));
    }

    // The menu's survivors: progress (career robot and sub-level handed on) and audio.
    void Menu(int scene, int robo, int sub)
    {
        World.Reset(scene);
        Console.SetError(errors = new System.IO.StringWriter());
        // The save state is filled after the SaveManager is added but before any level component
        // wakes, so the level reads these career values and player stats on start.
        save = World.Add<SaveManager>();
        save.state.careerRoboSelected = robo;
        save.state.careerRoboLevSelected = sub;
        // These player stats are the base for the expected numbers later: the top-down robot's
        // shots are counted in hits of 20 against 1000-health turrets, and a full player health of
        // 100 is assumed.
        save.state.health = 100;
        save.state.fireRate = 0.25f;
        save.state.damage = 20;
        Scene<AudioManager>();
        World.Add<EZCameraShake.CameraShaker>();
    }

    // The pool: one bomb, explosions, sparks.
    static void Pool()
    {
        // Only one bomb copy is pooled and it does not grow, so the level always has a single
        // bomb, reached through BombController.instance.
        GameObject bomb = Host.Prefab("Bomb");
        bomb.tag = "PickUpBomb";
        Trigger(bomb, 1.5f);
        Child(bomb, "Mesh", Vector3.zero).AddComponent<MeshRenderer>();
        // The bomb prefab gets its controller before the pooler copies it, so each pooled bomb
        // carries a working controller.
        Scene<BombController>(bomb);
        // Pool names are the prefab names, which are the strings later passed to
        // InstantiatePooledObject and searched for by Pooled. Explosions, sparks and turret
        // explosions may grow past one copy.
        Scene<ObjectsPooler>(null, p => World.Set(p, "pooledObjectPrefabs", new[] {
            new Prefab { obj = bomb, pooledAmount = 1 }, new Prefab { obj = Host.Prefab("Explosion"), pooledAmount = 1, willGrow = true },
            new Prefab { obj = Host.Prefab("Spark"), pooledAmount = 1, willGrow = true }, new Prefab { obj = Host.Prefab("TurretExplosion"), pooledAmount = 1, willGrow = true } }));
    }

    // The player's robot as its prefab holds it: top-down (sticks) or gyro (one stick, shoot button), the gun
    // on the turning part, health and its canvas, the bomb buttons.
    static GameObject PlayerRobo(GameObject robo, bool gyro = false)
    {
        // The "Player" tag and layer are what other components use to recognise the player, for
        // example the Shootable/Player mask given to the mine.
        robo.tag = "Player";
        robo.layer = LayerMask.NameToLayer("Player");
        robo.AddComponent<SphereCollider>().center = new Vector3(0, 1, 0);
        robo.AddComponent<Rigidbody>();
        GameObject turret = Child(robo, "Turret", Vector3.zero);
        // The gun end sits 1 up and 1.2 forward on the turning part. A shot's hit on a turret 10
        // ahead therefore lands at height 1 on the near face of its box (see the Spark check at z
        // = 9).
        GameObject gun = Child(turret, "GunEnd", new Vector3(0, 1, 1.2f));
        gun.AddComponent<LineRenderer>();
        gun.AddComponent<ParticleSystem>();
        Child(robo, "Canvas", Vector3.zero).AddComponent<Canvas>();
        if (gyro)
        {
            // The gyro robot uses RoboShootG and a single VirtualJoystickG; the top-down robot
            // uses RoboController with left and right sticks and rotates `turret` as its rotation
            // target.
            Scene<RoboShootG>(robo, c => c.gunEnd = gun);
            Scene<RoboControllerGyro>(robo, c => c.joystick = Stick<VirtualJoystickG>());
        }
        else Scene<RoboController>(robo, c => { c.gunEnd = gun; c.rotationTarget = turret.transform;
            c.leftJoystick = Stick<LeftJoystick>(); c.rightJoystick = Stick<RightJoystick>(); });
        Scene<RoboHealth>(robo);
        if (gyro) Scene<RoboGyroHealth>(robo);
        // Both bomb buttons start non-interactable. The trigger controller is expected to enable
        // plant only at base B with the bomb and defuse only at base A with a planted bomb.
        Scene<RoboTriggerController>(robo, t => t.bombPlantButton.interactable = t.bombDefuseButton.interactable = false);
        // The plant button is handed the robot it belongs to; the defuse button gets no such link.
        Scene<BombPlantButton>(Child(robo, "Plant", Vector3.zero), b => b.robo = robo);
        Scene<BombDiffuseButton>(Child(robo, "Defuse", Vector3.zero));
        return robo;
    }

    static GameObject AIRobo(GameObject robo, string tag)
    {
        // The idle state has no actions and no transitions, so AI robots stand where they spawn
        // unless a test swaps in another state, as the getting-started test does with a plant-bomb
        // action.
        RoboAIState idle = ScriptableObject.CreateInstance<RoboAIState>();
        idle.actions = new RoboAIAction[0];
        idle.transitions = new RoboAITransition[0];
        robo.tag = tag;
        // On the "Shootable" layer, which is the layer the player's shots, barrels' blasts and
        // bullets react to.
        robo.layer = LayerMask.NameToLayer("Shootable");
        SphereCollider body = robo.AddComponent<SphereCollider>();
        body.center = new Vector3(0, 1, 0);
        body.radius = 1;
        robo.AddComponent<Rigidbody>();
        // The NavMeshAgent is what a RoboStateController drives when its state has actions; the
        // getting-started test sets its stopping distance.
        robo.AddComponent<NavMeshAgent>();
        Child(robo, "Gun", Vector3.zero).AddComponent<LineRenderer>();
        Child(robo, "Canvas", Vector3.zero).AddComponent<Canvas>();
        Scene<RoboStateController>(robo, s => s.currentState = s.remainState = idle);
        Scene<RoboHealth>(robo);
        return robo;
    }

    // A whole level: scene 1/2 getting started, 3 and up career (robot and sub-level as handed on).
    void Level(int scene, int robo = 1, int sub = 1, Action<LevelTaskManager> tasks = null)
    {
        Menu(scene, robo, sub);
        Pool();
        // Tagged MainCamera so that components looking up the main camera find it.
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        // Eight spawn points along z = 0 at x = 0, 10, …, 70. Robot manager i is expected at spawn
        // i, so the fourth AI (manager 4) stands at x = 40.
        Transform[] spawns = Many(8, i => At("Spawn", 10 * i, 0).transform);
        // The AI prefab is tagged "RoboAIGS" on getting-started scenes (1 and 2) and "RoboAI" on
        // career scenes. The later standalone AI robots use the getting-started tag.
        GameObject playerPrefab = PlayerRobo(Host.Prefab("Player")), gyroPrefab = PlayerRobo(Host.Prefab("Gyro"), true), aiPrefab = AIRobo(Host.Prefab("RoboAI"), scene < 3 ? "RoboAIGS" : "RoboAI");
        // Player prefab slots 0–5 are the top-down robot and slot 6 the gyro robot. All twelve AI
        // slots share one prefab.
        Scene<LevelRoboSelector>(null, s => { World.Set(s, "playerPrefabs", Many(7, i => i < 6 ? playerPrefab : gyroPrefab));
            World.Set(s, "aiRoboPrefabs", Many(12, i => aiPrefab)); World.Set(s, "spawnPoints", spawns); });
        // Base A at (-40, 0, 40) and base B at (40, 0, 40), each with a 6-unit trigger. The player
        // plants at B, and the AI plants at A for the player to defuse.
        baseA = Scene<RoboBase>(At("BaseA", -40, 40), b => b.roboBaseA = true).transform;
        baseB = Scene<RoboBase>(At("BaseB", 40, 40), b => b.roboBaseB = true).transform;
        Trigger(baseA.gameObject, 6);
        Trigger(baseB.gameObject, 6);
        if (scene < 3) Scene<GSTaskManager>();
        else Scene<LevelTaskManager>(Scene<UnityAdsLev>(Scene<GoogleAdLev>().gameObject).gameObject, tasks);
        // Eight empty prefab slots and eight managers are given. The stats theory expects the
        // manager count to end up at 4, 5 or 8 depending on career robot and sub-level.
        game = Scene<RoboGameManager>(null, g => { g.roboPrefabs = new GameObject[8];
            g.roboManagers = Many(8, i => new RoboManager());
            // A single bomb spawn at (0, 0, 20), which is where the tests walk the player to pick
            // up the bomb.
            g.bombSpawnPoints = new[] { At("BombSpawn", 0, 20).transform };
            g.baseA = new List<Transform> { baseA }; g.baseB = new List<Transform> { baseB };
            g.wayPointsForAI = new List<Transform> { spawns[1] }; });
        // The first frame is where the game manager spawns the robots, so manager 0's instance,
        // the player, only exists after it.
        Host.Frame();
        player = game.roboManagers[0].roboInstance;
    }

    RoboHealth[] AIs()
    {
        // Manager 0 is the player, so the range skips it and returns the AI robots' health in
        // manager order.
        return Array.ConvertAll(game.roboManagers, m => m.roboInstance.GetComponent<RoboHealth>())[1..];
    }

    void KillAll()
    {
        // Far above any health in the stats table (at most 880), so each call kills every AI robot
        // outright.
        foreach (RoboHealth h in AIs()) h.TakeDamage(10000);
    }

    // The pool's copies of a prefab that are in use.
    static List<GameObject> Pooled(string name)
    {
        List<GameObject> found = new List<GameObject>();
        // Pooled copies are children of the pooler named with Unity's "(Clone)" suffix. Inactive
        // copies count as free and are left out.
        foreach (Transform t in ObjectsPooler.instance.transform) if (t.gameObject.activeSelf && t.name == name + "(Clone)") found.Add(t.gameObject);
        return found;
    }

    static GameObject Box(GameObject go)
    {
        // A 2 × 2 × 2 box resting on the ground (y from 0 to 2), so raycasts at gun height 1 hit
        // its near face one unit before the object's position.
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 1, 0);
        box.size = Vector3.one * 2;
        return go;
    }

    static TurretHealth Turret(float x, float z, float health = 100)
    {
        // Turrets are on the Shootable layer so shots and blasts reach them. `health` is set
        // before wake-up, so the first Damage already sees it.
        return Scene<TurretHealth>(Box(At("Turret", x, z, layer: "Shootable")), t => t.health = health);
    }

    // What an AI robot does: takes the bomb, carries it to base A and plants it there.
    void AIPlants()
    {
        // Stands in for the AI's own pickup and plant: the world bomb is hidden, both AI flags are
        // raised, and a pooled bomb is placed at base A for the defuse button to find.
        BombController.instance.DisableBomb();
        game.aiBombCollected = game.aiBombPlanted = true;
        ObjectsPooler.instance.InstantiatePooledObject("Bomb", baseA.position, Quaternion.identity);
    }

    /// <summary>
    /// The game manager's central message line, which the round tests read to follow the round's
    /// phases.
    /// </summary>
    string Message { get { return game.messageText.text; } }

    // ---- the round loop ----

    [Fact]
    public void CareerLevelPlaysThreeRoundsCountsWinsAndGoesBackToTheMenu()
    {
        // Career robot 1 on sub-level 5. The save index for sub-level 5 is 4, as the rounds-won
        // check at the end shows.
        Level(3, robo: 1, sub: 5);
        Assert.Equal(new Vector3(40, 0, 0), AIs()[3].transform.position);
        Assert.Equal("Mini Robo Career", Message);

        // About a second after start the round banner appears; two seconds later the message
        // clears and player control is enabled.
        Host.Run(1.1f);
        Assert.Equal("ROUND 1", Message);
        Assert.Equal("Round 1/3", game.roundNumberText.text);
        Host.Run(2f);
        Assert.Equal("", Message);
        Assert.True(player.GetComponent<RoboController>().enabled);
        // Killing every AI wins the round at once: the next frame shows the result and turns off
        // player control until the next round.
        KillAll();
        Host.Frame();
        Assert.Equal("Round Won", Message);
        Assert.Equal("Wins 1/3", game.roundWinsText.text);
        Assert.False(player.GetComponent<RoboController>().enabled);

        // After the 6 s break the next round starts with every AI back, active and at full health
        // 116, the health this robot and sub-level give.
        Host.Run(6.1f);
        Assert.Equal("", Message);
        Assert.True(Array.TrueForAll(AIs(), h => h.gameObject.activeSelf && h.currentHealth == 116));
        // 500 damage kills the player, so round 2 is lost and the round counter moves to 2/3.
        player.GetComponent<RoboHealth>().TakeDamage(500);
        Host.Frame();
        Assert.Equal("Round Lost", Message);
        Assert.Equal("Round 2/3", game.roundNumberText.text);

        Host.Run(6.1f);
        KillAll();
        Host.Frame();
        // A second win makes two wins out of three rounds, which ends the level. After about 3 s
        // the after-level panel shows 2/5 stars, two of them from rounds and none from tasks.
        Assert.Equal("Rounds Won 2", Message);
        Host.Run(3.1f);
        Assert.True(game.afterLevel.activeSelf);
        Assert.Equal("2/5", Text(LevelTaskManager.instance, "starsText"));
        Assert.Equal(2, save.state.c09RoundsWon[4]);

        // Leaving the level loads build index 0 and records returnFromLevel as 2 for the menu to
        // read.
        game.OnClickMissOutorNext();
        Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(2, SaveManager.Instance.state.returnFromLevel);
        Assert.Equal("", errors.ToString());
    }

    // ---- top-down robot ----

    [Fact]
    public void TopDownRobotShootsWhatItFacesAtItsFireRateAndMovesWithTheLeftStick()
    {
        // A bare scene with no game manager, so the robot's controls are live without the round's
        // start delay.
        Menu(3, 1, 1);
        Pool();
        RoboController robo = PlayerRobo(At("Player", 0, 0)).GetComponent<RoboController>();
        TurretHealth turret = Turret(0, 10, 1000);
        RoboHealth enemy = AIRobo(At("Robo", 0, 20), "RoboAIGS").GetComponent<RoboHealth>();
        Host.Frame();

        // Pressing at (0, 50) from the stick's centre pushes straight up the stick, read as
        // direction (0, 1, 0), which aims the turret along +z at the turret 10 ahead.
        robo.rightJoystick.OnPointerDown(Touch(robo.rightJoystick, 0, 50));
        Assert.Equal(new Vector3(0, 1, 0), robo.rightJoystick.GetInputDirection());
        Host.Run(1f);
        // After one second the turret has taken three hits of the save's damage 20, and the spark
        // sits at gun height on the turret box's near face (z = 9).
        Assert.Equal(1000 - 3 * 20, turret.health);
        Assert.Equal(new Vector3(0, 1, 9), Pooled("Spark")[0].transform.position);
        // With the turret gone, the shot line reaches the AI robot at z = 20, which takes two more
        // hits of 20 in half a second.
        turret.gameObject.SetActive(false);
        Host.Run(0.5f);
        Assert.Equal(100 - 2 * 20, enemy.currentHealth);

        // Releasing the right stick zeroes its direction and stops firing, so the enemy's health
        // stays at 60 while the robot drives.
        robo.rightJoystick.OnPointerUp(null);
        // An 80-unit push to the right drives the robot about 6 units along +x in one second and
        // turns the turret to face about 90°.
        robo.leftJoystick.OnPointerDown(Touch(robo.leftJoystick, 80, 0));
        Host.Run(1f);
        Assert.Equal(Vector3.zero, robo.rightJoystick.GetInputDirection());
        Assert.InRange(robo.transform.position.x, 5.9f, 6.1f);
        Assert.InRange(robo.rotationTarget.eulerAngles.y, 85f, 90f);
        Assert.Equal(60, enemy.currentHealth);
        Assert.Equal("", errors.ToString());
    }

    // ---- gyro robot ----

    [Fact]
    public void GyroRobotMovesAsTheCameraLooksShootsWhileTheButtonIsHeldAndTheViewFollowsTheGyro()
    {
        // Scene 2 with career robot 0 and sub-level 0. The camera is yawed to 90°, so its forward
        // is +x.
        Menu(2, 0, 0);
        Pool();
        GameObject cam = new GameObject("Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.transform.rotation = Quaternion.Euler(0, 90, 0);
        RoboControllerGyro robo = PlayerRobo(At("Player", 0, 0), true).GetComponent<RoboControllerGyro>();
        RoboShootGyroBtn button = Scene<RoboShootGyroBtn>();
        GyroControl view = Scene<GyroControl>();
        TurretHealth turret = Turret(0, 10, 1000);
        // The gyro attitude is set before the first frame, when GyroControl turns the gyro on and
        // first copies it.
        Input.gyro.attitude = Quaternion.Euler(10, 20, 30);
        Host.Frame();
        Assert.True(Input.gyro.enabled);
        Assert.False(view.gyroInfo.activeSelf);
        // The view's rotation is the attitude multiplied by (0, 0, 1, 0), a 180° turn about z. The
        // info object starts hidden.
        Assert.Equal(Quaternion.Euler(10, 20, 30) * new Quaternion(0, 0, 1, 0), view.transform.localRotation);

        // Fire only while the button is held: one second held gives three hits of 10, and the
        // following second released adds none.
        button.OnPointerDown(null);
        Host.Run(1f);
        button.OnPointerUp(null);
        Host.Run(1f);
        Assert.Equal(1000 - 3 * 10, turret.health);

        // Pushed mostly upward, the stick moves the robot along the camera's forward (+x), about 6
        // units a second, while z stays near 0.
        robo.joystick.OnPointerDown(Touch(robo.joystick, -50, 100));
        Host.Run(1f);
        Assert.InRange(robo.transform.position.x, 5.9f, 6.1f);
        Assert.InRange(robo.transform.position.z, -0.2f, 0.2f);
        // turned as a rotated spawn point leaves it, it still goes where the camera looks
        robo.transform.rotation = Quaternion.Euler(0, 90, 0);
        Host.Run(1f);
        Assert.InRange(robo.transform.position.x, 11.9f, 12.1f);
        Assert.InRange(robo.transform.position.z, -0.2f, 0.2f);
        Assert.Equal("", errors.ToString());
    }

    // ---- health ----

    [Fact]
    public void HealthTakesDamageUnlessShieldedAndADyingRoboDropsItsBombAndCountsAsKilled()
    {
        // Getting-started gyro scene. The wait lets the round start so damage and healing run
        // during play.
        Level(2);
        Host.Run(3.1f);
        RoboHealth health = player.GetComponent<RoboHealth>();
        // 100 − 30 leaves 70 on the health slider.
        health.TakeDamage(30);
        Assert.Equal(70, health.slider.value);
        // A RoboShield marked shielded on the same robot makes further damage do nothing, so
        // health stays at 70.
        player.AddComponent<RoboShield>().shielded = true;
        health.TakeDamage(30);
        Assert.Equal(70, health.currentHealth);
        Host.Frame();
        // The gyro health bar shows health as a fraction, 70 / 100 = 0.7, updated on the next
        // frame.
        Assert.Equal(0.7f, player.GetComponent<RoboGyroHealth>().healthBar.fillAmount, 3);

        RoboHealth ai = AIs()[0];
        // Marks the AI as carrying the bomb and hides the world bomb, as a real pickup would, so
        // its death must drop the bomb.
        ai.GetComponent<RoboStateController>().bombCollected = true;
        BombController.instance.DisableBomb();
        // 99 damage leaves the AI alive at 1, and the last point kills it. Death deactivates the
        // robot, counts a kill in the getting-started task manager and leaves an explosion at its
        // position.
        ai.TakeDamage(99);
        Assert.True(ai.gameObject.activeSelf);
        ai.TakeDamage(1);
        Assert.False(ai.gameObject.activeSelf);
        Assert.Equal(1, GSTaskManager.instance.robosKilled);
        // The dropped bomb reappears 1.28 below the dead robot's position.
        Assert.Equal(ai.transform.position + new Vector3(0, -1.28f, 0), BombController.instance.transform.position);
        Assert.True(BombController.instance.gameObject.activeSelf);
        Assert.Equal(ai.transform.position, Pooled("Explosion")[0].transform.position);

        GameObject pad = At("Revive", 0, 0);
        Trigger(pad, 1);
        // The pad at the origin overlaps the player at spawn 0. All three effect fields share one
        // particle system.
        Scene<ReviveHealth>(pad, r => { r.baseCircle = pad.AddComponent<ParticleSystem>(); r.particles = r.stretchLines = r.baseCircle; });
        Host.Run(1.1f);
        // Health climbs from 70 to 80 within 1.1 s on the pad and reaches the maximum of 100 after
        // five seconds, without going above it.
        Assert.Equal(80, health.currentHealth);
        Host.Run(4f);
        Assert.Equal(100, health.currentHealth);
        Assert.Equal("", errors.ToString());
    }

    // ---- the bomb ----

    [Fact]
    public void PlayerPlantsTheBombAtBaseBAndDefusesTheOnePlantedAtBaseAOrItExplodes()
    {
        Level(3, 1, 1);
        RoboTriggerController trigger = RoboTriggerController.instance;
        BombPlantButton plant = player.GetComponentInChildren<BombPlantButton>();
        BombDiffuseButton defuse = player.GetComponentInChildren<BombDiffuseButton>();
        Host.Run(3.1f);
        // Standing on the bomb spawn picks the bomb up: the world bomb hides and the plant button
        // may plant, but stays non-interactable away from base B.
        player.transform.position = new Vector3(0, 0, 20);
        Host.Run(1f);
        Assert.True(trigger.bombCollected && plant.canPlant);
        Assert.False(BombController.instance.gameObject.activeSelf);
        Assert.False(trigger.bombPlantButton.interactable);
        player.transform.position = baseB.position;
        Host.Frame();
        Assert.True(trigger.bombPlantButton.interactable);
        // Planting takes a five-second hold. At 4.9 s nothing is planted, and after 5.1 s the bomb
        // is planted at base B, 1 unit below its position.
        plant.OnPointerDown(null);
        Host.Run(4.9f);
        Assert.False(trigger.bombPlanted);
        Host.Run(0.2f);
        plant.OnPointerUp(null);
        Assert.True(trigger.bombPlanted);
        Assert.Equal(new Vector3(40, -1, 40), BombController.instance.transform.position);
        Host.Run(1f);
        // The bomb counts down from 30 s, so one second in it shows "00:2…". After 29 more seconds
        // it explodes, which wins the round for the player.
        Assert.StartsWith("Time Bomb 00:2", BombController.instance.timeText.text);
        Host.Run(29f);
        Assert.True(game.bombExploded);
        Assert.Equal("Round Won", Message);

        // Round 2: the AI plants at base A and the player defuses with a five-second hold, then
        // kills all to win. Round 3 breaks out after the AI plants so the bomb runs out.
        for (int round = 2; round <= 3; round++)
        {
            Host.Run(6.1f);
            AIPlants();
            if (round == 3) break;
            player.transform.position = baseA.position;
            Host.Frame();
            defuse.OnPointerDown(null);
            Host.Run(5.1f);
            defuse.OnPointerUp(null);
            Assert.True(trigger.bombDefused);
            Assert.Equal("Bomb Diffused", BombController.instance.timeText.text);
            Assert.False(BombController.instance.gameObject.activeSelf);
            KillAll();
            Host.Frame();
            Assert.Equal("Round Won", Message);
        }
        // Left alone, the AI's bomb explodes after 30 s, which loses round 3 and leaves the score
        // at two wins of three.
        Host.Run(30.1f);
        Assert.Equal("Round Lost", Message);
        Assert.Equal("Wins 2/3", game.roundWinsText.text);
        Assert.True(game.bombExploded);
        Assert.Equal("", errors.ToString());
    }

    // ---- weapons and hazards ----

    [Fact]
    public void MissilesFollowARoboInRangeAndAMineBlowsUpThreeSecondsAfterItIsArmedAndSteppedOn()
    {
        // Scene 1 with sub-level 5. The game manager is created disabled, so no round runs and no
        // robots are spawned. The weapons work on their own.
        Menu(1, 0, 5);
        Pool();
        Scene<GSTaskManager>();
        Scene<RoboGameManager>(null, g => g.enabled = false);
        player = PlayerRobo(At("Player", 0, 0));
        GameObject missile = Host.Prefab("Missile");
        Trigger(missile, 0.5f);
        missile.AddComponent<MissileProjectile>();
        GameObject launcher = Child(player, "Launcher", new Vector3(0, 1, 0));
        // The launcher's 30-unit trigger around the player is the range within which a robot can
        // be followed.
        Trigger(launcher, 30);
        LaunchMissile launch = Scene<LaunchMissile>(launcher, l => World.Set(l, "missilePrefab", missile));
        GameObject mine = Host.Prefab("Mine");
        Trigger(mine, 2);
        mine.AddComponent<AudioSource>();
        Scene<MineTimer>(mine).gameObject.AddComponent<Animator>();
        Scene<MineController>(mine, m => { World.Set(m, "m_MineLight", Child(mine, "Light", Vector3.zero).AddComponent<MeshRenderer>());
            World.Set(m, "m_TriggeredLightMaterial", new Material { name = "Triggered" }); m.roboMask = LayerMask.GetMask("Shootable", "Player"); });
        LayLandMines lay = Scene<LayLandMines>(player, l => World.Set(l, "minePrefab", mine));
        RoboHealth target = AIRobo(At("Robo", 8, 15), "RoboAIGS").GetComponent<RoboHealth>();
        // After a short run the launcher shows 5 missiles for this setup.
        Host.Run(0.1f);
        Assert.Equal("5", Text(launch, "countText"));

        // The robot at (8, 15), inside the 30-unit range, is hit and killed within two seconds,
        // counting a kill and lowering the count to 4.
        launch.OnClickFire();
        Host.Run(2f);
        Assert.False(target.gameObject.activeSelf);
        Assert.Equal(1, GSTaskManager.instance.robosKilled);
        Assert.Equal("4", Text(launch, "countText"));
        // with nothing in range a missile flies its 60 units at 10 a second
        launch.OnClickFire();
        // The one missile in flight is fetched so its lifetime can be checked.
        MissileProjectile flying = UnityEngine.Object.FindObjectOfType<MissileProjectile>();
        Host.Run(5.9f);
        Assert.True(flying.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(flying.gameObject.activeSelf);

        // Laying a mine lowers the mine count to 14. The mine lies 1.35 below the player's
        // position at the time.
        lay.OnClickLayMine();
        Assert.Equal("14", Text(lay, "countText"));
        // The player steps away, and a robot walks onto the mine at the origin.
        player.transform.position = new Vector3(-20, 0, 0);
        MineController laid = UnityEngine.Object.FindObjectOfType<MineController>();
        Assert.Equal(new Vector3(0, -1.35f, 0), laid.transform.position);
        RoboHealth walker = AIRobo(At("Walker", 0, 0), "RoboAIGS").GetComponent<RoboHealth>();
        // The light keeps its default material until about 3 s after laying and then switches to
        // the triggered one.
        Host.Run(2.9f);
        Assert.StartsWith("Default", F<Renderer>(laid, "m_MineLight").material.name);
        Host.Run(0.2f);
        Assert.StartsWith("Triggered", F<Renderer>(laid, "m_MineLight").material.name);
        // About three seconds after the light switched, the mine blows up: the robot on it dies,
        // the mine deactivates and a turret explosion appears at the mine.
        Host.Run(2.8f);
        Assert.True(walker.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(walker.gameObject.activeSelf || laid.gameObject.activeSelf);
        Assert.Equal(laid.transform.position, Pooled("TurretExplosion")[0].transform.position);
        Assert.Equal("", errors.ToString());
    }

    // A barrel's health and blast follow the career robot and sub-level; its blast hurts robots by distance
    // and sets off the barrels it reaches. A turret counts once, in its scene's task manager.
    [Fact]
    public void BarrelsChainAndTurretsCountOnce()
    {
        // Career robot 8 on sub-level 7, which sets the barrel numbers checked below.
        Level(3, 8, 7);
        GameObject barrels = At("Barrels", 0, -30);
        // Two barrels 3 units apart under one parent, on the Shootable tag and layer. Each hurts
        // only Shootable objects.
        CylinderExplode[] barrel = Many(2, i => { GameObject b = At("Barrel", 3 * i, -30, "Shootable", "Shootable");
            b.transform.SetParent(barrels.transform); b.AddComponent<SphereCollider>(); b.AddComponent<Rigidbody>();
            return Scene<CylinderExplode>(b, c => c.roboMask = LayerMask.GetMask("Shootable")); });
        RoboHealth robo = AIRobo(At("Robo", 0, -26), "RoboAIGS").GetComponent<RoboHealth>();
        Host.Frame();
        // Barrel health is 50 + 2 × 3 = 56 and its maximum blast damage 360 + 2 × 32 = 424 for
        // this robot and sub-level.
        Assert.Equal(50 + 2 * 3, barrel[0].currentHealth);
        Assert.Equal(360 + 2 * 32, barrel[1].maxDamage);
        // 55 damage leaves 1 health and no blast. The last point sets it off, and the robot 4
        // units away loses 0.2 × 424 = 84.8, leaving 15.2.
        barrel[0].Damage(55);
        Assert.Equal(100, robo.currentHealth);
        barrel[0].Damage(1);
        Assert.Equal(100 - 0.2f * 424, robo.currentHealth, 3);
        // The first blast reaches the second barrel and sets it off, giving two explosions and two
        // camera shakes. Both barrels are destroyed about a second later.
        Assert.Equal(2, Pooled("Explosion").Count);
        Assert.Equal(2, EZCameraShake.CameraShaker.Instance.ShakeCount);
        Host.Run(1.1f);
        Assert.True(barrel[0] == null && barrel[1] == null);

        TurretHealth turret = Turret(0, -10, 50);
        // 49 of 50 leaves the turret standing. The next 20 destroys it and counts it in the career
        // task manager, and a further 20 on the destroyed turret does not count it again.
        turret.Damage(49);
        Assert.Equal(0, LevelTaskManager.instance.turretsDestroyed);
        turret.Damage(20);
        turret.Damage(20);
        Assert.Equal(1, LevelTaskManager.instance.turretsDestroyed);
        Assert.False(turret.gameObject.activeSelf);
        Assert.Equal(turret.transform.position, Pooled("TurretExplosion")[0].transform.position);
        Assert.Equal("", errors.ToString());
    }

    // AutoAim turns its pivot toward the nearest robot at its height, within 25 degrees either way,
    // across north too; a bullet goes away on touching the Shootable layer only.
    [Fact]
    public void AutoAimTurnsTowardARoboAtItsHeightAndBulletsStopOnShootables()
    {
        World.Reset(3);
        // A bare scene: the gun's 10-unit trigger is its range, with aim and pivot as children at
        // its centre.
        GameObject gun = At("AutoAim", 0, 0);
        Trigger(gun, 10);
        AutoAim aim = Scene<AutoAim>(gun, a => { a.aimPan = Child(gun, "Aim", Vector3.zero).transform; a.pivotPan = Child(gun, "Pivot", Vector3.zero).transform; });
        // This robot is raised 2 units above the gun, so it is not at the gun's height and is not
        // taken as a target.
        GameObject high = Box(At("High", -2, 8, "RoboAI"));
        high.transform.position += Vector3.up * 2;
        Host.Run(0.5f);
        Assert.Null(aim.myTarget);
        // A robot at (2, 8) at the gun's height becomes the target, and the pivot turns to
        // atan2(2, 8) ≈ 14.04°.
        GameObject robo = Box(At("Robo", 2, 8, "RoboAI"));
        Host.Run(0.5f);
        Assert.Same(robo.transform, aim.myTarget);
        Assert.Equal(Mathf.Atan2(2, 8) * Mathf.Rad2Deg, aim.pivotPan.eulerAngles.y, 1);
        // facing 0 degrees, a robot 14 degrees to the left stands at 346
        robo.transform.position += Vector3.right * 100;
        aim.pivotPan.rotation = Quaternion.identity;
        GameObject left = Box(At("Left", -2, 8, "RoboAI"));
        Host.Run(0.5f);
        Assert.Same(left.transform, aim.myTarget);
        // That robot lies 14.04° to the left, which the pivot shows as 360 − 14.04 ≈ 345.96.
        Assert.Equal(360 - Mathf.Atan2(2, 8) * Mathf.Rad2Deg, aim.pivotPan.eulerAngles.y, 1);

        GameObject bullet = At("Bullet", 20, 0);
        Trigger(bullet, 0.2f);
        bullet.AddComponent<DestroyBullet>();
        // A box on the Default layer leaves the bullet in place. Only the Shootable barrel
        // destroys it, which Unity's == then reports as null.
        Box(At("Wall", 20, 0));
        Host.Run(0.1f);
        Assert.True(bullet != null);
        Box(At("Barrel", 20, 0, layer: "Shootable"));
        Host.Run(0.1f);
        Assert.True(bullet == null);
    }

    // ---- pickups and effects ----

    [Fact]
    public void DropPodsTakeTheMapsColourAndCountWhenCollectedTeleportsRotatorsAndEffectsWork()
    {
        Menu(1, 0, 0);
        Pool();
        // Colour index 3 is set before the player's PlayerColor wakes. The assertions below expect
        // green body and particles from it.
        save.state.roboColorIndex = 3;
        Scene<GSTaskManager>();
        player = PlayerRobo(At("Player", 0, 0));
        player.AddComponent<PlayerColor>();
        Child(player, "Body", Vector3.zero).AddComponent<MeshRenderer>();
        GameObject map = new GameObject("Map");
        MeshRenderer wall = Child(map, "Wall", Vector3.zero).AddComponent<MeshRenderer>();
        // The wall's first material takes a map from the first list and its second from the
        // second, both at the chosen index.
        wall.materials = new[] { new Material { name = "Wall" }, new Material { name = "WallCubeHL" } };
        Texture[] maps = Many(3, i => new Texture()), maps2 = Many(3, i => new Texture());
        RandomEmissionMap emission = Scene<RandomEmissionMap>(map, m => { m.emissionMaps = maps; m.emissionMaps2 = maps2; });
        GameObject pod = At("DropPod", 10, 0);
        Trigger(pod, 1);
        MeshRenderer podMesh = Child(pod, "Mesh", Vector3.zero).AddComponent<MeshRenderer>();
        DropPodController dropPod = Scene<DropPodController>(pod);
        GameObject pad = At("Teleport", -10, 0);
        Trigger(pad, 1);
        pad.AddComponent<AudioSource>();
        Scene<Teleport>(pad, t => { t.particles = t.verticleLines = pad.AddComponent<ParticleSystem>(); t.teleportLocation = At("There", -50, 0).transform; });
        Rotator rotator = Scene<Rotator>(null, r => r.speed = 0.5f);
        CollectableRotator spinner = Scene<CollectableRotator>();
        LineRenderer line = Scene<DisableEffects>(Child(player, "Line", Vector3.zero).AddComponent<LineRenderer>().gameObject).GetComponent<LineRenderer>();
        GameObject loading = Scene<DisableLoading>().gameObject;
        Host.Frame();
        Assert.Equal(maps[emission.mapIndex], wall.materials[0].GetTexture("_EmissionMap"));
        Assert.Equal(maps2[emission.mapIndex], wall.materials[1].GetTexture("_EmissionMap"));
        Assert.Equal(new Color(0, 1, 0), player.GetComponentInChildren<MeshRenderer>().material.color);
        Assert.Equal(new Color(0, 1, 0), player.GetComponentInChildren<ParticleSystem>().startColor);
        // Forcing map index 2 makes the drop pod take orange (1, 0.5, 0) on its mesh and ring,
        // with half of that as emission.
        emission.mapIndex = 2;
        Host.Run(1f);
        Assert.Equal(new Color(1, 0.5f, 0), podMesh.material.color);
        Assert.Equal(new Color(0.5f, 0.25f, 0), podMesh.material.GetColor("_EmissionColor"));
        Assert.Equal(new Color(1, 0.5f, 0), dropPod.ring3.color);
        // A speed of 0.5 turns the rotator backwards about z at 90° per second, so its angle is
        // 360 − 90 × time.
        Assert.Equal(360 - 90 * Time.time, rotator.transform.eulerAngles.z, 1);
        Assert.NotEqual(Quaternion.identity, spinner.transform.rotation);
        Assert.False(loading.activeSelf);

        // A short visit to the pod does not collect it. Staying on it for a full second counts one
        // drop pod and hides it.
        player.transform.position = pod.transform.position;
        Host.Run(0.2f);
        player.transform.position = Vector3.zero;
        Host.Run(0.2f);
        player.transform.position = pod.transform.position;
        Host.Run(1f);
        Assert.Equal(1, GSTaskManager.instance.dropPodsCollected);
        Assert.False(pod.activeSelf);

        // On the teleport pad the effect line is turned off within 0.3 s.
        line.enabled = true;
        player.transform.position = pad.transform.position;
        Host.Run(0.3f);
        Assert.False(line.enabled);
        // The player is moved only after about five seconds on the pad: still at x = −10 at 4.9 s,
        // and at the target raised 3 units after 5.1 s.
        Host.Run(4.6f);
        Assert.Equal(-10, player.transform.position.x);
        Host.Run(0.2f);
        Assert.Equal(new Vector3(-50, 3, 0), player.transform.position);
        Assert.Equal("", errors.ToString());
    }

    // ---- getting-started tasks ----

    [Fact]
    public void GettingStartedTasksAreSavedAndPlantingTheBombEndsTheLevelCompleted()
    {
        // Scene 1 getting started: extra turrets, drop pods and a second robot are added beyond
        // what Level builds, for the tasks to count.
        Level(1);
        TurretHealth[] turrets = Many(2, i => Turret(60 + 5 * i, -20));
        GameObject[] pods = Many(2, i => At("DropPod", -20, -20 - 5 * i));
        foreach (GameObject pod in pods) { Trigger(pod, 1); Scene<DropPodController>(pod); }
        Scene<RandomEmissionMap>(null, m => m.emissionMaps = m.emissionMaps2 = new[] { new Texture() });
        RoboHealth second = AIRobo(At("Robo", 60, 20), "RoboAIGS").GetComponent<RoboHealth>();
        GSTaskManager tasks = GSTaskManager.instance;
        Host.Run(1.1f);
        Assert.Equal("Ready!", Message);
        Host.Run(2f);

        // the level's robot walks onto the bomb, carries it to base A and plants it there
        RoboStateController ai = AIs()[0].GetComponent<RoboStateController>();
        // Replaces the idle state with a plant-bomb action, so this AI walks to the bomb at (0, 0,
        // 20), carries it to base A and plants it within 13 s.
        ai.currentState = ScriptableObject.CreateInstance<RoboAIState>();
        ai.currentState.actions = new RoboAIAction[] { ScriptableObject.CreateInstance<RoboAIPlantBombAction>() };
        ai.currentState.transitions = new RoboAITransition[0];
        ai.navMeshAgent.stoppingDistance = 2.5f;
        ai.transform.position = new Vector3(0, 0, 20);
        Host.Run(13f);
        Assert.True(game.aiBombPlanted);

        // Destroying both turrets, collecting both pods and killing both robots leaves the
        // kill-all task showing, with a partial task pattern saved to the top-down bits.
        foreach (TurretHealth turret in turrets) turret.Damage(100);
        foreach (GameObject pod in pods) { player.transform.position = pod.transform.position; Host.Run(0.1f); }
        AIs()[0].TakeDamage(100);
        second.TakeDamage(100);
        Host.Frame();
        Assert.Equal("Kill All Robos", tasks.taskText.text);
        Assert.Equal(0b01101, save.state.GSTDTaskCompleted);

        // Defusing at base A with a five-second hold clears the AI's plant and puts the bomb back
        // at its spawn, active.
        player.transform.position = baseA.position;
        Host.Frame();
        BombDiffuseButton.instance.OnPointerDown(null);
        Host.Run(5.1f);
        BombDiffuseButton.instance.OnPointerUp(null);
        Assert.True(RoboTriggerController.instance.GSbombDefused);
        Assert.False(game.aiBombPlanted);
        Assert.Equal(new Vector3(0, 0, 20), BombController.instance.transform.position);
        Assert.True(BombController.instance.gameObject.activeSelf);

        // The player picks the bomb up again and plants it at base B, which completes the level:
        // all five top-down bits are set and the gyro bits stay at 0.
        player.transform.position = new Vector3(0, 0, 20);
        Host.Run(1f);
        player.transform.position = baseB.position;
        Host.Frame();
        BombPlantButton.instance.OnPointerDown(null);
        Host.Run(5.1f);
        Assert.Equal("Completed!", Message);
        Assert.Equal(0b11111, save.state.GSTDTaskCompleted);
        Assert.Equal(0, save.state.GSGyroTaskCompleted);
        // About three seconds later the task manager shows its result text and the after-level
        // panel.
        Host.Run(3.1f);
        Assert.Equal("COMPLETED !!!", Text(tasks, "resultText"));
        Assert.True(F<GameObject>(tasks, "afterLevel").activeSelf);
        Assert.Equal("", errors.ToString());
    }

    // On the gyro scene the tasks go to the gyro's bits; a level ended by the player's death with tasks
    // left says so.
    [Fact]
    public void GyroLevelSavesItsOwnTasksAndEndsTryAgainWhenThePlayerDies()
    {
        // Scene 2, the gyro getting-started level. The player dies with tasks still open.
        Level(2);
        Host.Run(3.1f);
        // Two turrets destroyed and the only AI killed before the player dies. The saved pattern
        // goes to the gyro bits, leaving the top-down bits at 0.
        foreach (TurretHealth turret in Many(2, i => Turret(60 + 5 * i, -20))) turret.Damage(100);
        AIs()[0].TakeDamage(100);
        player.GetComponent<RoboHealth>().TakeDamage(100);
        Host.Frame();
        Assert.Equal("Try Again!", Message);
        Host.Run(3.1f);
        Assert.Equal(0b00001, save.state.GSGyroTaskCompleted);
        Assert.Equal(0, save.state.GSTDTaskCompleted);
        Assert.Equal("TRY AGAIN !!!", Text(GSTaskManager.instance, "resultText"));
        // The task status image at index 1 shows task icon 0 after the level ends.
        Assert.Equal(F<Sprite[]>(GSTaskManager.instance, "taskIcons")[0], F<Image[]>(GSTaskManager.instance, "taskStatusImage")[1].sprite);
    }

    // ---- career tasks and earnings ----

    static void Call(object o, string method, params object[] args)
    {
        // Invokes a non-public instance method by name, used to fire ad callbacks directly.
        o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
    }

    /// <summary>
    /// Both selected tasks use index 3 of a 13-entry task list, and the save's rounds and tasks are
    /// read at index 2, the sub-level 3 minus one.
    /// </summary>
    [Fact]
    public void CareerTasksRoundsAndCoinsAreSavedByRoboAndSubLevelAndTheDoubleBonusNeedsAnAd()
    {
        // The totals are set to one, so the single turret and single pod below complete their
        // tasks.
        Level(3, 8, 3, t => { t.AllTurretsCount = t.AllDropPodsCount = 1;
            RoboC17Tasks list = World.Add<RoboC17Tasks>();
            list.LevelTask1 = new Task[13]; list.LevelTask2 = new Task[13];
            save.state.task1Selected = list.LevelTask1[3] = Task.destroyAllTurrets;
            save.state.task2Selected = list.LevelTask2[3] = Task.collectAllDropPods; });
        LevelTaskManager tasks = LevelTaskManager.instance;
        TurretHealth turret = Turret(0, -10);
        GameObject pod = At("DropPod", 0, -20);
        Trigger(pod, 1);
        Scene<DropPodController>(pod);
        Scene<RandomEmissionMap>(null, m => m.emissionMaps = m.emissionMaps2 = new[] { new Texture() });
        Host.Run(3.1f);

        // The first selected task, done, sets bit 3 of the sub-level's entry. The pod then sets
        // bit 4 for the second task.
        turret.Damage(100);
        Host.Frame();
        Assert.Equal("Destroy All Turrets", tasks.taskText.text);
        Assert.Equal(1 << 3, save.state.s17Tasks[2]);
        player.transform.position = pod.transform.position;
        Host.Run(0.1f);
        Assert.Equal(1 << 3 | 1 << 4, save.state.s17Tasks[2]);
        // Each pass wins a round by killing all, then waits out the 6 s break, giving three wins.
        for (int round = 1; round <= 3; round++) { KillAll(); Host.Run(6.1f); }
        Assert.True(game.afterLevel.activeSelf);
        // Five stars here are the three rounds plus both tasks. Against the earlier career test's
        // 2/5 for two rounds and no tasks, stars are rounds won plus tasks done.
        Assert.Equal("5/5", tasks.starsText.text);
        Assert.Equal(3, save.state.s17RoundsWon[2]);
        Assert.Equal("x12", tasks.robosCountText.text);
        // Earnings are 75 × 5 + 15 + 30 + 12 × 45 = 375 + 15 + 30 + 540 = 960 coins, with twelve
        // robots killed across the three rounds. The total is expected 960 above 100.
        Assert.Equal(75 * 5 + 15 + 30 + 12 * 45, int.Parse(tasks.coinsEarnedText.text));
        Assert.Equal(100 + 960, save.state.coins);

        // With no ad to show, the message reads "No Ad/No Internet". A closed-without-reward
        // callback changes it to the skipped message, and it hides after about 3 s.
        tasks.ShowAd();
        Assert.True(F<Text>(tasks, "adMsgText").enabled);
        Assert.Equal("No Ad/No Internet", Text(tasks, "adMsgText"));
        Call(tasks.GetComponent<GoogleAdLev>(), "HandleRewardBasedVideoClosed", null, EventArgs.Empty);
        Assert.Equal("Sorry, You Ad Was Skipped!", Text(tasks, "adMsgText"));
        Host.Run(3.1f);
        Assert.False(F<Text>(tasks, "adMsgText").enabled);
        // A finished Unity ad pays the 960 earned again and swaps the get-bonus object for the
        // got-bonus one.
        Call(UnityAdsLev.instance, "HandleShowResult", ShowResult.Finished);
        Assert.Equal(100 + 2 * 960, save.state.coins);
        Assert.True(tasks.GotBonus.activeSelf && !tasks.GetBonus.activeSelf);
        Assert.Equal("", errors.ToString());
    }

    // ---- object pools ----

    [Fact]
    public void PoolsHandOutFreeCopiesByNameReuseThemAndGrowOnlyWhereAllowed()
    {
        // The two poolers work on their own, with no level around them.
        World.Reset(3);
        GameObject spark = Host.Prefab("Spark");
        ObjectsPooler pool = Scene<ObjectsPooler>(null, p => World.Set(p, "pooledObjectPrefabs", new[] {
            new Prefab { obj = spark, pooledAmount = 2 }, new Prefab { obj = Host.Prefab("Smoke"), pooledAmount = 1, willGrow = true } }));
        ObjectPooler single = Scene<ObjectPooler>(null, p => World.Set(p, "pooledObjectPrefab", spark));
        Host.Frame();
        // Two sparks plus one smoke are created up front.
        Assert.Equal(3, pool.transform.childCount);
        // Copy `a` is set to deactivate itself after 1 s, while `b` stays out. That leaves no free
        // spark.
        GameObject a = pool.InstantiateAndDeactivatePooledObject("Spark", Vector3.one, Quaternion.identity, 1);
        GameObject b = pool.InstantiatePooledObject("Spark", Vector3.zero, Quaternion.identity);
        Assert.True(a != b && a.activeSelf && a.name == "Spark(Clone)" && a.transform.position == Vector3.one);
        // With both spark copies out and no growth allowed, the next call is expected to throw
        // NullReferenceException rather than return a copy.
        Assert.Throws<NullReferenceException>(() => pool.InstantiatePooledObject("Spark", Vector3.zero, Quaternion.identity));
        // Smoke may grow, so a second request while the first copy is out makes a new copy,
        // raising the child count to 4.
        Assert.NotSame(pool.InstantiatePooledObject("Smoke", Vector3.zero, Quaternion.identity), pool.InstantiatePooledObject("Smoke", Vector3.zero, Quaternion.identity));
        Assert.Equal(4, pool.transform.childCount);
        // Once `a` deactivates after its 1 s it is free again, and the next spark request returns
        // that same copy.
        Host.Run(1.1f);
        Assert.False(a.activeSelf);
        Assert.Same(a, pool.InstantiatePooledObject("Spark", Vector3.zero, Quaternion.identity));

        // The single-prefab pooler grows when its only copy is busy. Once `c` deactivates after
        // 0.5 s, it is handed out again.
        GameObject c = single.InstantiateAndDeactivatePooledObject(Vector3.zero, Quaternion.identity, 0.5f);
        Assert.NotSame(c, single.InstantiatePooledObject(Vector3.zero, Quaternion.identity));
        Assert.Equal(2, single.transform.childCount);
        Host.Run(0.6f);
        Assert.Same(c, single.InstantiatePooledObject(Vector3.zero, Quaternion.identity));
    }

    // ---- pause, resume and map ----

    [Fact]
    public void PauseStopsTimeResumeRestartsItAndTheMapCameraToggles()
    {
        // Only the save manager, audio and camera shake from Menu, plus the level buttons.
        Menu(3, 1, 1);
        CareerLevelButtons buttons = Scene<CareerLevelButtons>(null, b => b.map = new GameObject("Map").AddComponent<Camera>());
        Host.Frame();
        Assert.False(buttons.map.enabled || buttons.pausePanel.activeSelf);
        // While paused, a second of frames leaves Time.time unchanged. After resuming, time
        // advances again and the panel hides.
        float time = Time.time;
        buttons.OnClickPause();
        Host.Run(1f);
        Assert.True(Time.time == time && buttons.pausePanel.activeSelf);
        buttons.OnClickResume();
        Host.Run(1f);
        Assert.True(Time.time > time + 0.9f && !buttons.pausePanel.activeSelf);
        // Each call flips the map camera's enabled state.
        buttons.ToggleMap();
        Assert.True(buttons.map.enabled);
        buttons.ToggleMap();
        Assert.False(buttons.map.enabled);
    }

    // ---- rules the levels rest on ----

    // Robots in the level, their attack, health and fire rate, and the missiles all follow the career robot
    // (n and n + 6 alike) and the sub-level's row (1-3, 4-6, 7-8, 9-10, 11, 12).
    [Theory]
    [InlineData(2, 5, 5, 16, 196, 0.88f, 5)]
    [InlineData(12, 12, 8, 40, 880, 0.4f, 8)]
    [InlineData(7, 2, 4, 10, 100, 1f, 3)]
    public void StatsFollowTheCareerRoboAndSubLevel(int robo, int sub, int robots, int damage, int health, float rate, int missiles)
    {
        // Each row gives career robot, sub-level, expected robot count (player included), AI
        // attack damage, AI health, attack rate and missile count.
        Level(3, robo, sub);
        LaunchMissile launch = Scene<LaunchMissile>();
        Host.Frame();
        Assert.Equal(robots, game.roboManagers.Length);
        Assert.True(game.attackDamage == damage && game.health == health && Math.Abs(game.attackRate - rate) < 1e-4f);
        Assert.True(Array.TrueForAll(AIs(), h => h.currentHealth == health));
        // The launcher is added after the level wakes, and still reads the missile count from the
        // career robot and sub-level.
        Assert.Equal(missiles.ToString(), Text(launch, "countText"));
    }

    // "Win within 180 secs" counts the round's time: a win after it leaves the task open.
    [Fact]
    public void WinWithin180SecsNeedsTheWinInTime()
    {
        // The first selected task is swapped to the timed win before the task manager wakes.
        Level(3, 1, 1, t => save.state.task1Selected = Task.winWithin180Secs);
        Host.Run(31.5f);
        // At 31.5 s after load the text shows 30 whole seconds elapsed in the round.
        Assert.Equal("Win Within 180 Secs(Elapsed 30s)", LevelTaskManager.instance.taskText.text);
        // The first win comes after about 180 s, so round one is won but the sub-level's task bits
        // stay 0.
        Host.Run(150f);
        KillAll();
        Host.Run(6.1f);
        Assert.Equal(1, game.roundWins);
        Assert.Equal(0, save.state.c09Tasks[0]);
        // Round two is won quickly, within time, which sets bit 3 and drops the elapsed part from
        // the task text.
        KillAll();
        Host.Frame();
        Assert.Equal("Win Within 180 Secs", LevelTaskManager.instance.taskText.text);
        Assert.Equal(1 << 3, save.state.c09Tasks[0]);
    }
}
