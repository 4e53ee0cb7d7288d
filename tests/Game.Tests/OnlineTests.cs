// The online match on the UNet stand-in playing host in one process. Local and remote
// players are separate objects built as the player prefab holds them; a Command or ClientRpc is a
// plain call, so what a remote client would send is set on its object by the test.
using System.Collections.Generic;
using Prototype.NetworkLobby;
using TELROLIX.Map;
using TELROLIX.Rules;
using TELROLIX.UI;
using TELROLIX.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The shared fields keep what Match builds so the tests can check it afterwards; killed gathers
/// each kill reported through the manager's callback as "player by source". xUnit makes a new
/// instance for each test, so the list starts empty every time.
/// </summary>
public class OnlineTests
{
    SaveManager save;
    GameObject sceneCamera, topPanel;
    Transform start;
    List<string> killed = new List<string>();

    /// <summary>
    /// Handles on the parts of one built player that the tests drive or assert on, so Player can
    /// return them together.
    /// </summary>
    class Rig
    {
        public PlayerNet net;
        public NetworkShooter shooter;
        public PlayerShooterNet gun;
        public PlayerMovementNet move;
        public Camera cam;
        public Transform tdRot, gyRot;
        public GameObject body, topDown, gyro, board;
        public GameObject[] tdModels, gyModels;
        public Text time;
        public LeftJoystick left;
        public RightJoystick right;
        public PlayerGyShootBtnNet gyroButton;
        public Transform healthBar;
    }

    /// <summary>
    /// With worldPositionStays false, the child keeps a zero local offset and sits exactly on its
    /// parent.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    /// <summary>
    /// A 100 by 100 image, so half of a pad is 50 units, which Touch uses to map -1..1 onto the
    /// pad's edges.
    /// </summary>
    static Image Pad(GameObject parent, string name)
    {
        Image image = Child(parent, name).AddComponent<Image>();
        image.rectTransform.sizeDelta = new Vector2(100, 100);
        return image;
    }

    /// <summary>
    /// Six robot models under a "Models" parent, each with a renderer whose material the lobby
    /// colour tints; list returns that parent for the model selector.
    /// </summary>
    static GameObject[] Models(GameObject parent, out GameObject list)
    {
        list = Child(parent, "Models");
        GameObject[] models = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            models[i] = Child(list, "Robo" + i);
            models[i].AddComponent<MeshRenderer>();
        }
        return models;
    }

    // The match scene: save, game manager with its scene camera, pool, network manager with one start
    // point and the lobby's top panel (hidden during play).
    void Match(int scene)
    {
        World.Reset(scene);
        save = World.Add<SaveManager>();
        save.state.playerName = "Alice";
        GameManagerNet manager = World.Add<GameManagerNet>();
        sceneCamera = new GameObject("SceneCamera");
        World.Set(manager, "sceneCamera", sceneCamera);
        // Every kill the manager reports is recorded, so the tests can count kills and see who was
        // credited.
        manager.onPlayerKilledCallback += (player, source) => killed.Add(player + " by " + source);
        ObjectsPooler pool = World.Add<ObjectsPooler>();
        // Each pool starts with one explosion and one spark and may grow when more are needed at
        // once.
        World.Set(pool, "pooledObjectPrefabs", new[] {
            new Prefab { obj = Host.Prefab("Explosion"), pooledAmount = 1, willGrow = true },
            new Prefab { obj = Host.Prefab("Spark"), pooledAmount = 1, willGrow = true } });
        World.Add<NetworkManager>();
        start = World.Add<NetworkStartPosition>().transform;
        // The only start point is at x=-20, so a respawn shows up as a move to that spot.
        start.position = new Vector3(-20, 0, 0);
        topPanel = World.Add<LobbyTopPanel>().gameObject;
        topPanel.SetActive(false);
    }

    static GameObject Row()
    {
        // A row prefab with four Text children in the order name, kills, deaths and points, the
        // order in which the scoreboard test joins them.
        GameObject row = Host.Prefab("Row");
        PlayerScoreBoardItem item = row.AddComponent<PlayerScoreBoardItem>();
        foreach (string field in new[] { "usernameText", "killsText", "deathsText", "pointsText" })
            World.Set(item, field, Child(row, field).AddComponent<Text>());
        return row;
    }

    // One networked player as its prefab holds it; the lobby's choices already on its NetworkShooter.
    static Rig Player(bool local, Vector3 at, int robo = 0)
    {
        Rig r = new Rig();
        GameObject go = new GameObject("Player");
        go.transform.position = at;
        go.tag = "Player";
        go.layer = LayerMask.NameToLayer("Player");
        // isLocalPlayer decides which copy keeps its movement and camera on; the match test checks
        // that only the local one does.
        go.AddComponent<NetworkIdentity>().isLocalPlayer = local;
        r.shooter = go.AddComponent<NetworkShooter>();
        // These values stand until the lobby hook replaces them; the hook test expects every one
        // of them to change.
        r.shooter.playerName = "Lobby";
        r.shooter.color = Color.cyan;
        r.shooter.roboSelectedIndex = robo;
        r.shooter.firerate = 0.3f;
        r.shooter.damage = 50;
        r.shooter.health = 100;
        go.AddComponent<Rigidbody>();
        // A unit-radius collider gives the other player's shots something to hit.
        go.AddComponent<SphereCollider>().radius = 1f;
        go.AddComponent<AudioSource>();
        go.AddComponent<NetworkTransformChild>();
        r.net = go.AddComponent<PlayerNet>();
        PlayerModeNet mode = go.AddComponent<PlayerModeNet>();
        r.move = go.AddComponent<PlayerMovementNet>();
        r.gun = go.AddComponent<PlayerShooterNet>();
        PlayerColorNet colour = go.AddComponent<PlayerColorNet>();
        PlayerSetupNet setup = go.AddComponent<PlayerSetupNet>();

        r.body = Child(go, "Body");
        GameObject list;
        r.topDown = Child(r.body, "TopDown");
        r.tdModels = Models(r.topDown, out list);
        World.Set(r.topDown.AddComponent<PlayerTDModelSelectNet>(), "characterListParent", list);
        r.gyro = Child(r.body, "Gyro");
        r.gyModels = Models(r.gyro, out list);
        World.Set(r.gyro.AddComponent<PlayerGyModelSelectNet>(), "characterListParent", list);
        r.gyroButton = Child(r.gyro, "ShootButton").AddComponent<PlayerGyShootBtnNet>();
        r.tdRot = Child(r.topDown, "Rot").transform;
        r.gyRot = Child(r.gyro, "Rot").transform;
        GameObject tdEnd = Child(r.tdRot.gameObject, "GunEnd"), gyEnd = Child(r.gyRot.gameObject, "GunEnd");
        // Both gun ends sit 1.5 units ahead of their rotation pivot, in the direction the player
        // faces.
        tdEnd.transform.localPosition = gyEnd.transform.localPosition = new Vector3(0, 0, 1.5f);
        // The colour script and the gun get the same particles and line renderers at both gun
        // ends, so the tint and the shot effects act on the same objects.
        foreach (Component c in new Component[] { colour, r.gun })
        {
            World.Set(c, "tdParticles", tdEnd.AddComponent<ParticleSystem>());
            World.Set(c, "tdGunLine", tdEnd.AddComponent<LineRenderer>());
            World.Set(c, "gyParticles", gyEnd.AddComponent<ParticleSystem>());
            World.Set(c, "gyGunLine", gyEnd.AddComponent<LineRenderer>());
        }

        GameObject canvas = Child(go, "Canvas");
        Slider slider = Child(canvas, "HealthBar").AddComponent<Slider>();
        // A maximum of 100 matches the shooter's starting health, so the bar reads health
        // directly; 95 damage leaves it at 5.
        slider.maxValue = 100;
        r.healthBar = slider.transform;
        slider.gameObject.AddComponent<PlayerHealthBarSizeNet>();
        r.net.slider = slider;
        r.net.fillImage = Child(canvas, "Fill").AddComponent<Image>();
        r.net.gyroFillImage = Child(canvas, "GyroFill").AddComponent<Image>();
        r.time = Child(canvas, "Time").AddComponent<Text>();
        r.board = Child(canvas, "Scoreboard");
        r.board.SetActive(false);
        Scoreboard scoreboard = r.board.AddComponent<Scoreboard>();
        World.Set(scoreboard, "playerScoreboardItem", Row());
        World.Set(scoreboard, "playerScoreboardList", Child(r.board, "List").transform);
        Child(canvas, "ScoreButton").AddComponent<ScoreButton>().scoreBoard = r.board;
        r.left = Child(canvas, "Left").AddComponent<LeftJoystick>();
        r.left.bgImage = Pad(r.left.gameObject, "Bg");
        r.left.joystickImage = Pad(r.left.gameObject, "Knob");
        r.right = Child(canvas, "Right").AddComponent<RightJoystick>();
        r.right.bgImage = Pad(r.right.gameObject, "Bg");
        r.right.joystickImage = Pad(r.right.gameObject, "Knob");
        r.cam = Child(go, "Camera").AddComponent<Camera>();

        // On death the body is hidden and movement and gun are disabled; the damage test checks
        // both, and the respawn brings them back.
        World.Set(r.net, "gameobjsDisableOnDeath", new[] { r.body });
        World.Set(r.net, "behavioursDisableOnDeath", new Behaviour[] { r.move, r.gun });
        World.Set(r.net, "timeText", r.time);
        World.Set(mode, "TopDown", r.topDown);
        World.Set(mode, "Gyro", r.gyro);
        World.Set(mode, "tdRotTransform", r.tdRot);
        World.Set(mode, "gyRotTransform", r.gyRot);
        r.move.leftJoystick = r.left;
        r.move.rightJoystick = r.right;
        // Movement turns the top-down pivot, and the gun aims from that same pivot.
        r.move.rotationTarget = r.tdRot;
        r.move.joystick = Child(canvas, "GyroStick").AddComponent<VirtualJoystickG>();
        r.move.camTransform = r.cam.transform;
        World.Set(r.gun, "leftJoystick", r.left);
        World.Set(r.gun, "rightJoystick", r.right);
        World.Set(r.gun, "tdGunEnd", tdEnd);
        World.Set(r.gun, "gyGunEnd", gyEnd);
        // Shots hit only the Shootable layer, which the match test expects remote players to be
        // moved onto.
        World.Set(r.gun, "mask", (LayerMask)LayerMask.GetMask("Shootable"));
        World.Set(r.gun, "rotationTarget", r.tdRot);
        // For a player that is not local, the setup switches off movement and camera.
        World.Set(setup, "componentsToDisable", new Behaviour[] { r.move, r.cam });
        return r;
    }

    // A touch held on a stick, x and y from -1 to 1.
    static void Touch(IPointerDownHandler stick, Image bg, float x, float y)
    {
        // Offsets the press from the pad's centre by x*50 and y*50, half the pad's size; (0, 1)
        // presses at the top edge, full forward.
        Vector3 centre = bg.rectTransform.position;
        stick.OnPointerDown(new PointerEventData { position = new Vector2(centre.x + x * 50, centre.y + y * 50) });
    }

    static MapList Maps(params string[] names)
    {
        // Map names go into the private m_Name, so the settings test can check the chosen map by
        // name.
        MapList maps = ScriptableObject.CreateInstance<MapList>();
        List<MapDetails> details = new List<MapDetails>();
        foreach (string name in names)
        {
            MapDetails map = new MapDetails();
            World.Set(map, "m_Name", name);
            details.Add(map);
        }
        World.Set(maps, "m_Details", details);
        return maps;
    }

    [Fact]
    public void Job23_LobbyChoicesReachTheGamePlayer()
    {
        // Scene 27 is below 30, so the player uses the top-down body and models.
        Match(27);
        Rig me = Player(true, Vector3.zero);
        LobbyPlayer lobby = World.Add<LobbyPlayer>();
        lobby.playerName = "Alice";
        lobby.playerColor = Color.yellow;
        lobby.roboIndex = 3;
        lobby.firerate = 0.5f;
        lobby.damage = 25;
        lobby.health = 150;

        // The hook copies the lobby player's name, colour, robot and stats onto the game player's
        // shooter; 0.2 s of frames lets the player apply them to its gun, health and models.
        World.Add<NetworkLobbyHook>().OnLobbyServerSceneLoadedForPlayer(NetworkManager.singleton, lobby.gameObject, me.net.gameObject);
        Host.Run(0.2f);

        Assert.Equal(new object[] { "Alice", Color.yellow, 3, 0.5f, 25f, 150f },
            new object[] { me.shooter.playerName, me.shooter.color, me.shooter.roboSelectedIndex, me.shooter.firerate, me.shooter.damage, me.shooter.health });
        Assert.Equal(0.5f, me.gun.fireRate);
        Assert.Equal(150f, me.net.currentHealth);
        // Of the six top-down models only robot 3 is shown, tinted with the lobby colour.
        Assert.Equal(new[] { false, false, false, true, false, false }, System.Array.ConvertAll(me.tdModels, m => m.activeSelf));
        Assert.Equal(Color.yellow, me.tdModels[3].GetComponent<MeshRenderer>().material.color);
    }

    [Fact]
    public void Job24_MatchSetupLandsInGameSettings()
    {
        World.Reset(26, "MultiplayerMenu");
        // Clears the settings singleton so the instance this test adds is the one used.
        Singleton<GameSettingsNet>.s_Instance = null;
        MapList maps = Maps("Arena", "Docks", "Tower");
        ModeList modes = ScriptableObject.CreateInstance<ModeList>();
        World.Set(modes, "m_Modes", new List<ModeDetails> { new ModeDetails("Deathmatch", "All against all"), new ModeDetails("Teams", "Two teams") });
        GameSettingsNet settings = World.Add<GameSettingsNet>();
        World.Set(settings, "m_MapList", maps);
        World.Set(settings, "m_ModeList", modes);
        GameObject panel = new GameObject("CreateGame");
        MapSelect mapSelect = panel.AddComponent<MapSelect>();
        World.Set(mapSelect, "m_MapList", maps);
        ModeSelect modeSelect = panel.AddComponent<ModeSelect>();
        World.Set(modeSelect, "m_ModeList", modes);
        CreateGame create = panel.AddComponent<CreateGame>();
        World.Set(create, "m_MapSelect", mapSelect);
        World.Set(create, "m_ModeSelect", modeSelect);

        mapSelect.OnPreviousClick(); // wraps from the first map to the last
        modeSelect.OnNextClick();
        // OnDetailsChanged pushes the selectors' current map and mode into the settings.
        create.OnDetailsChanged();
        Assert.Equal("Tower", settings.map.name);
        Assert.Equal("Teams", settings.mode.modeName);

        mapSelect.OnNextClick(); // wraps from the last map to the first
        // With two modes, two next clicks in all bring the selection back to the first mode.
        modeSelect.OnNextClick();
        create.OnDetailsChanged();
        Assert.Same(maps[0], settings.map);
        Assert.Same(modes[0], settings.mode);
    }

    [Fact]
    public void Job25_LobbyColoursTeamsAndModal()
    {
        World.Reset(26, "MultiplayerMenu");
        // The rules keep a single colour provider and return it on every call.
        RulesProcessor rules = World.Add<FreeForAll>();
        PlayerColorProvider colours = (PlayerColorProvider)rules.GetColorProvider();
        Assert.Same(colours, rules.GetColorProvider());
        LobbyPlayer a = World.Add<LobbyPlayer>(), b = World.Add<LobbyPlayer>();
        a.playerColor = b.playerColor = Color.cyan;

        a.playerColor = colours.ServerGetColor(a); // next after cyan
        b.playerColor = colours.ServerGetColor(b); // green is taken: the one after
        Assert.Equal(new[] { Color.green, Color.yellow }, new[] { a.playerColor, b.playerColor });
        a.playerColor = colours.ServerGetColor(a); // green freed, yellow taken
        Assert.Equal(Color.gray, a.playerColor);
        b.playerColor = new Color(0, 1, 0.647f); // the last colour wraps round to the first
        Assert.Equal(Color.magenta, colours.ServerGetColor(b));
        colours.Reset();
        a.playerColor = Color.cyan;
        Assert.Equal(Color.green, colours.ServerGetColor(a));

        Team team = new Team();
        World.Set(team, "m_TeamName", "Red Robots");
        World.Set(team, "m_TeamColor", Color.red);
        team.IncrementScore();
        team.IncrementScore();
        // The team name comes back in upper case, and each IncrementScore adds one to the score.
        Assert.Equal(new object[] { "RED ROBOTS", Color.red, 2 }, new object[] { team.teamName, team.teamColor, team.score });

        Modal modal = World.Add<Modal>();
        // CloseModal hides the modal's own object and Show makes it active again.
        modal.CloseModal();
        Assert.False(modal.gameObject.activeSelf);
        modal.Show();
        Assert.True(modal.gameObject.activeSelf);
    }

    [Fact]
    public void Job26_MatchOfALocalAndARemotePlayer()
    {
        Match(27);
        // The local player at the origin faces the remote one 10 units ahead along z, straight in
        // its line of fire.
        Rig me = Player(true, Vector3.zero), him = Player(false, new Vector3(0, 0, 10));
        Host.Frame();
        him.net.playerName = "Bob"; // his own client's CmdSetPlayerName

        // Each player registers under "Player " plus its netId and its object takes that name.
        string myId = "Player " + me.net.GetComponent<NetworkIdentity>().netId;
        Assert.Equal(myId, me.net.name);
        Assert.Same(me.net, GameManagerNet.instance.GetPlayer(myId));
        Assert.Same(him.net, GameManagerNet.instance.GetPlayer(him.net.name));
        Assert.Equal("Alice", me.net.playerName);
        Assert.Equal(LayerMask.NameToLayer("Shootable"), him.net.gameObject.layer);
        // Only the local player keeps movement and camera, and the scene camera is switched off
        // once a player is set up.
        Assert.Equal(new[] { false, false, true, true }, new[] { him.move.enabled, him.cam.enabled, me.move.enabled, me.cam.enabled });
        Assert.False(sceneCamera.activeSelf);
        Assert.Equal("Waiting For Shooters!", me.time.text);
        // The match waits about 3 s before it starts: at 2.9 s it is not playing, and 0.2 s later
        // it is.
        Host.Run(2.9f);
        Assert.False(me.net.isPlaying);

        Host.Run(0.2f);
        Assert.True(me.net.isPlaying);
        Assert.StartsWith("Time Left: ", me.time.text);
        Touch(me.right, me.right.bgImage, 0, 1); // fire straight ahead at him
        // Holding fire for 0.7 s at a rate of 0.3 s and damage 50 lands at least the two hits that
        // take 100 health to zero.
        Host.Run(0.7f);
        me.right.OnPointerUp(null);
        Assert.True(him.net.isDead);
        // A kill gives the killer one kill and 2 points, and the victim one death and -1 point.
        Assert.Equal(new[] { 1, 0, 2 }, new[] { me.net.kills, me.net.deaths, me.net.points });
        Assert.Equal(new[] { 0, 1, -1 }, new[] { him.net.kills, him.net.deaths, him.net.points });
        Assert.Equal(new[] { "Bob by Alice" }, killed);
        Assert.False(him.body.activeSelf);
        Assert.False(him.net.GetComponent<Collider>().enabled);

        // About 3 s after death the victim respawns at the start point with full health, body and
        // collider back.
        Host.Run(3.1f);
        Assert.False(him.net.isDead);
        Assert.Equal(100f, him.net.currentHealth);
        Assert.Equal(start.position, him.net.transform.position);
        Assert.True(him.body.activeSelf && him.net.GetComponent<Collider>().enabled);

        // The run is long enough for the match time to run out, after which the scoreboard and the
        // lobby's top panel are shown.
        Host.Run(300, 0.5f);
        Assert.Equal("Match Ended!", me.time.text);
        Assert.False(me.net.isPlaying);
        Assert.True(me.board.activeSelf && topPanel.activeSelf);
        // A second later the local player's 2 match points have been added to the saved
        // multiplayer points.
        Host.Run(1);
        Assert.Equal(2, save.state.multiplayerPoints);
    }

    [Fact]
    public void Job27_ScoreboardRowsPerRegisteredPlayer()
    {
        Match(27);
        Rig me = Player(true, Vector3.zero), him = Player(false, new Vector3(0, 0, 10));
        Host.Frame();
        him.net.playerName = "Bob";
        // CalculatePoints turns 3 kills and no deaths into 6 points, 2 per kill.
        him.net.kills = 3;
        him.net.CalculatePoints();
        ScoreButton button = me.net.GetComponentInChildren<ScoreButton>();

        // The first click builds one row per registered player and shows the board; the rows are
        // sorted so the check does not depend on their order.
        button.OnClickScore();
        Transform list = me.board.transform.GetChild(0);
        List<string> rows = new List<string>();
        foreach (Transform row in list)
            rows.Add(string.Join(" ", System.Array.ConvertAll(row.GetComponentsInChildren<Text>(), t => t.text)));
        rows.Sort();
        Assert.Equal(new[] { "Alice 0 0 0", "Bob 3 0 6" }, rows);

        // The second click hides the board, and its rows are gone after a frame.
        button.OnClickScore();
        Host.Frame();
        Assert.False(me.board.activeSelf);
        Assert.Equal(0, list.childCount);

        // Once the remote object is destroyed it leaves the registry, so the rebuilt board lists
        // one row.
        Object.Destroy(him.net.gameObject);
        Host.Frame();
        button.OnClickScore();
        Assert.Equal(1, list.childCount);
    }

    [Fact]
    public void Job28_MultiplayerPanelsShowOnlyOnTheMultiplayerMenu()
    {
        World.Reset(26, "MultiplayerMenu");
        GameObject panel = new GameObject("Panel");
        panel.SetActive(false);
        DisplayMultiScreen display = World.Add<DisplayMultiScreen>();
        World.Set(display, "multiScreen", new[] { panel });
        // The display turns its panels on in the multiplayer menu scene and off in a match scene
        // within a frame of 0.05 s.
        Host.Frame(0.05f);
        Assert.True(panel.activeSelf);

        Host.SetScene(27, "Arena");
        Host.Frame(0.05f);
        Assert.False(panel.activeSelf);
    }

    // Damage rules: the health bar follows the hits, a hit reaching zero kills once, the dead ignore hits, a kill from no registered
    // player counts only the death, and the local player's death shows the scoreboard and scene
    // camera until the respawn at full health.
    [Fact]
    public void DamageDeathAndRespawnRules()
    {
        Match(27);
        Rig me = Player(true, Vector3.zero), him = Player(false, new Vector3(0, 0, 10));
        // 3.1 s lets the start delay pass, so both players are playing before any damage.
        Host.Run(3.1f);

        // 95 damage leaves 5 of 100 health, which the slider shows.
        me.net.RpcTakeDamage(95, him.net.name);
        Host.Frame();
        Assert.False(me.net.isDead);
        Assert.Equal(5f, me.net.slider.value);
        // The first 10 kills; the second hits a dead player and must not count again.
        me.net.RpcTakeDamage(10, him.net.name);
        me.net.RpcTakeDamage(10, him.net.name);
        Assert.True(me.net.isDead);
        Assert.Equal(new[] { 1, 2, 1, -1 }, new[] { him.net.kills, him.net.points, me.net.deaths, me.net.points });
        Assert.True(me.board.activeSelf && sceneCamera.activeSelf);
        Assert.False(me.move.enabled || me.gun.enabled);

        Host.Run(3.1f);
        Assert.False(me.board.activeSelf || sceneCamera.activeSelf);
        Assert.True(me.net.isPlaying && me.move.enabled && me.gun.enabled);
        Assert.Equal(100f, me.net.currentHealth);
        Assert.Equal(start.position, me.net.transform.position);

        // No player is registered under this source, so only the death counts: points go from 2 to
        // 1 and the callback reports no second kill.
        him.net.RpcTakeDamage(100, "Player 999");
        Assert.True(him.net.isDead);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { him.net.kills, him.net.deaths, him.net.points });
        Assert.Single(killed);
    }

    // Controls by scene: below scene 30 the top-down body, sticks and bar size; from 30 the gyro
    // body with its robot (indices 6 to 11), bar size, tilt-stick movement and shoot button.
    [Fact]
    public void ControlsFollowTheSceneMode()
    {
        // Here the left stick is pushed fully right; one second moves the player about 6 units
        // along x and none along z.
        Match(27);
        Rig me = Player(true, Vector3.zero);
        Host.Run(3.1f);
        Assert.True(me.topDown.activeSelf && !me.gyro.activeSelf);
        // The network transform child follows the active mode's rotation pivot.
        Assert.Same(me.tdRot, me.net.GetComponent<NetworkTransformChild>().target);
        // The health bar's scale depends on the mode: 0.75, 1, 0.75 in top-down and 0.75 on every
        // axis in gyro.
        Assert.Equal(new Vector3(0.75f, 1f, 0.75f), me.healthBar.localScale);
        Touch(me.left, me.left.bgImage, 1, 0);
        Host.Run(1);
        Assert.InRange(me.net.transform.position.x, 5.8f, 6.2f);
        Assert.Equal(0f, me.net.transform.position.z);

        // A second match in scene 30, with the local player on robot 8; gyro robots use indices 6
        // to 11, so gyro model 2 is shown.
        Match(30);
        me = Player(true, Vector3.zero, 8);
        Rig him = Player(false, new Vector3(0, 0, 10));
        Host.Run(3.1f);
        Assert.True(me.gyro.activeSelf && !me.topDown.activeSelf);
        Assert.Same(me.gyRot, me.net.GetComponent<NetworkTransformChild>().target);
        Assert.Equal(new Vector3(0.75f, 0.75f, 0.75f), me.healthBar.localScale);
        Assert.Equal(new[] { false, false, true, false, false, false }, System.Array.ConvertAll(me.gyModels, m => m.activeSelf));
        // Holding the gyro shoot button for 0.2 s lands one 50-damage shot on the remote player
        // ahead.
        me.gyroButton.OnPointerDown(null);
        Host.Run(0.2f);
        me.gyroButton.OnPointerUp(null);
        Assert.Equal(50f, him.net.currentHealth);
        // The Horizontal axis drives gyro movement: a value of 1 for one second moves about 6
        // units along x.
        Host.SetAxis("Horizontal", 1);
        Host.Run(1);
        Assert.InRange(me.net.transform.position.x, 5.8f, 6.2f);
        // respawned turned, it still moves to the camera's right
        me.net.transform.rotation = Quaternion.Euler(0, 90, 0);
        // Turned 90° about y, the player's camera has its right side along -z, so the next second
        // moves about 6 units towards negative z and leaves x where it was.
        Host.Run(1);
        Assert.InRange(me.net.transform.position.x, 5.8f, 6.2f);
        Assert.InRange(me.net.transform.position.z, -6.2f, -5.8f);
    }
}
