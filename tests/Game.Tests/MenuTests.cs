// The menu (scene 0) and the saved progress on the engine stand-in, built as the menu scene
// holds them (the save manager, audio, the menu's value and task displays, the upgrade, career and gift
// panels), frames run by the host, buttons pressed by calling their handlers. A later "run" is a fresh
// world that keeps the same PlayerPrefs folder.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test resets the world to a scene, builds only the components it needs, drives frames
/// through Host and reads the results back from fields, UI text and PlayerPrefs.
/// </summary>
public class MenuTests
{
	// A component as its scene holds it: every unset UI, object, sprite and audio field gets its own object.
	static T Make<T>(GameObject go = null) where T : Component
	{
		T c = (go ?? new GameObject(typeof(T).Name)).AddComponent<T>();
		// DeclaredOnly limits the filling to fields declared on T itself, so fields inherited from
		// a base class are left as they are.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			Type t = f.FieldType;
			// A field that already holds a value after AddComponent is kept, so Make only fills
			// gaps and never replaces what the component set up itself.
			if (f.GetValue(c) != null) continue;
			if (t == typeof(GameObject)) f.SetValue(c, new GameObject(f.Name));
			else if (typeof(Graphic).IsAssignableFrom(t) || typeof(Selectable).IsAssignableFrom(t) || t == typeof(AudioSource)) f.SetValue(c, new GameObject(f.Name).AddComponent(t));
			else if (t == typeof(GameObject[])) f.SetValue(c, Many(2, i => new GameObject(f.Name + i)));
			else if (t == typeof(Image[])) f.SetValue(c, Many(5, i => new GameObject(f.Name + i).AddComponent<Image>()));
			else if (t == typeof(Sprite[])) f.SetValue(c, Many(5, i => new Sprite { name = f.Name + i }));
			else if (t == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
			else if (t == typeof(AudioClip[])) f.SetValue(c, Many(5, i => new AudioClip { name = f.Name + i }));
		}
		return c;
	}

	/// <summary>
	/// Calls make with indices 0 to n-1 in order, so Many(2, i =&gt; ...) yields the items for 0
	/// and 1.
	/// </summary>
	static T[] Many<T>(int n, Func<int, T> make) { return Enumerable.Range(0, n).Select(make).ToArray(); }

	/// <summary>
	/// Looks up an instance field by name, private ones included; a wrong name makes GetField
	/// return null and the read throws, so a renamed field fails the test instead of passing.
	/// </summary>
	static T F<T>(object o, string field) { return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o); }

	// The menu's lasting objects and displays, then the save manager, which loads the stored progress.
	static SaveManager Menu()
	{
		// The audio manager and both displays are built with Make so every UI field they read has
		// an object; the save manager is added last and returned so the tests can set its state.
		Make<AudioManager>();
		Make<SetPlayerValues>();
		Make<GSTaskController>();
		return World.Add<SaveManager>();
	}

	// The game started again: nothing of the last run is alive, the stored prefs are.
	static void NextRun(int scene)
	{
		// The folder is read before the reset and written back after it, so the fresh world reads
		// the same stored prefs whatever Reset does to the folder.
		string folder = Host.PrefsFolder;
		World.Reset(scene);
		Host.PrefsFolder = folder;
	}

	/// <summary>
	/// A star counts as lit when its red channel is above 0.5; five stars read in array order as a
	/// string such as "***..".
	/// </summary>
	static string Lit(Image[] stars) { return string.Concat(stars.Select(s => s.color.r > 0.5f ? "*" : ".")); }

	/// <summary>
	/// Reads the clip last assigned to the manager's private sfx source; its name identifies the
	/// effect.
	/// </summary>
	static AudioClip Sfx() { return F<AudioSource>(AudioManager.instance, "sfx").clip; }

	[Fact]
	public void Progress_IsSavedReadBackInALaterRun_AndRDeletesTheStoredKeys()
	{
		// Scene 5 has no menu displays, so this run only stores and loads progress.
		World.Reset(5);
		SaveManager save = World.Add<SaveManager>();
		Assert.True(PlayerPrefs.HasKey("system"));
		// Each public SaveState field gets a value from its position n: ints n*7, floats n+0.25,
		// bools flipped, strings "v"+n, a Task from 1 to 10 (n%10+1), and any other field 12 ints
		// counting up from n. For example, a third field of type int becomes 21.
		int n = 0;
		foreach (FieldInfo f in typeof(SaveState).GetFields())
		{
			n++;
			Type t = f.FieldType;
			f.SetValue(save.state, t == typeof(int) ? n * 7 : t == typeof(float) ? n + 0.25f : t == typeof(bool) ? !(bool)f.GetValue(save.state)
				: t == typeof(string) ? "v" + n : t == typeof(Task) ? (object)(Task)(n % 10 + 1) : Enumerable.Range(n, 12).ToArray());
		}
		// The snapshot is taken before saving. Every number is positive, so the clamp on negative
		// multiplayer points cannot change it, and the later run must match it field for field.
		string expected = Show(save.state);
		save.UpdateStats();

		// A fresh world on the same prefs, whose new save manager loads what UpdateStats stored.
		NextRun(5);
		SaveManager later = World.Add<SaveManager>();
		Assert.Equal(expected, Show(later.state));

		// A key outside the save state is set as well, to show that R removes it along with the
		// save key.
		PlayerPrefs.SetString("LastGiftClaim", "x");
		Host.PressKey(KeyCode.R);
		Host.Frame();
		Assert.False(PlayerPrefs.HasKey("system"));
		Assert.False(PlayerPrefs.HasKey("LastGiftClaim"));
		// With both keys gone, a new save manager starts from its defaults, of which only the 100
		// coins are checked.
		NextRun(5);
		Assert.Equal(100, World.Add<SaveManager>().state.coins);
	}

	static string Show(SaveState s)
	{
		// Joins all fields in declaration order with "|", arrays as comma lists and numbers in
		// invariant culture, so 1.25 always prints with a dot and two states compare as a single
		// string.
		return string.Join("|", typeof(SaveState).GetFields().Select(f => f.GetValue(s) is int[] a ? string.Join(",", a) : Convert.ToString(f.GetValue(s), CultureInfo.InvariantCulture)));
	}

	[Fact]
	public void Save_ClampsNegativeMultiplayerPointsToZero()
	{
		World.Reset(5);
		SaveManager save = World.Add<SaveManager>();
		// UpdateStats clamps the live state itself, so the assert reads the clamped value without
		// a reload.
		save.state.multiplayerPoints = -40;
		save.UpdateStats();
		Assert.Equal(0, save.state.multiplayerPoints);
	}

	[Fact]
	public void Menu_ShowsTheStoredPlayerValuesAndGettingStartedTaskIcons()
	{
		// Invariant culture fixes the group separator, so 12345 shows as "12,345" on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		World.Reset(1);
		SaveState s = World.Add<SaveManager>().state;
		s.playerName = "Ada"; s.coins = 250; s.spCoins = 3; s.stars = 7; s.multiplayerPoints = 12345;
		s.multiplayerTickets = 2; s.roboBluePrintCount = 4; s.multiRank = 300;
		// Task flags are bit masks with bit 0 for the first icon: 0b10101 marks top-down icons 1,
		// 3 and 5 ("10101"), and 0b00010 marks only the second gyro icon ("01000").
		s.GSTDTaskCompleted = 0b10101; s.GSGyroTaskCompleted = 0b00010;
		SaveManager.Instance.UpdateStats();

		NextRun(0);
		Menu();
		SetPlayerValues values = SetPlayerValues.instance;
		// At 0.1 s the coin text is still empty; after a further 0.15 s, 0.25 s in all, every
		// value has been written.
		Host.Run(0.1f);
		Assert.Equal("", values.coinsText.text);
		Host.Run(0.15f);
		// Tickets are shown out of 5, so 2 becomes "2/5".
		Assert.Equal(new[] { "Ada", "250", "3", "7", "12,345", "2/5", "4" }, new[] { values.playerNameText, values.coinsText, values.spCoinsText,
			values.starsText, values.multiplayerPointsText, values.multiplayerTicketsText, values.BluePrintText }.Select(t => t.text));
		// Rank 300 lies in the band that ends at 500, so it gets badge index 2, as in the rank
		// band theory below.
		Assert.Same(values.multiRankSprites[2], values.multiRankImage.sprite);
		GSTaskController tasks = GSTaskController.instance;
		Sprite[] icons = F<Sprite[]>(tasks, "taskIcons");
		Assert.Equal("10101", string.Concat(F<Image[]>(tasks, "tdTaskStatusImage").Select(i => i.sprite == icons[1] ? "1" : "0")));
		Assert.Equal("01000", string.Concat(F<Image[]>(tasks, "gyroTaskStatusImage").Select(i => i.sprite == icons[1] ? "1" : "0")));
	}

	/// <summary>
	/// Each case sits on a band edge: 100 gives 0, 250 gives 1, 500 gives 2, 1000 gives 3, and
	/// 1001, one past the last edge, gives 4.
	/// </summary>
	[Theory]
	[InlineData(100, 0)]
	[InlineData(250, 1)]
	[InlineData(500, 2)]
	[InlineData(1000, 3)]
	[InlineData(1001, 4)]
	public void RankBadge_FollowsTheRankBands(int rank, int badge)
	{
		World.Reset(0);
		Menu().state.multiRank = rank;
		// SetValues is called directly rather than by waiting frames, so the badge follows the
		// changed rank at once.
		SetPlayerValues.instance.SetValues();
		Assert.Same(SetPlayerValues.instance.multiRankSprites[badge], SetPlayerValues.instance.multiRankImage.sprite);
	}

	// A robot's tiers: fire rate 0.5/(l+1), damage 10+l, health 100+10l, level l costs 10l.
	static CharacterSelection.RoboAsset Robo(float scale)
	{
		// The scale multiplies every stat, so robot 1 has twice robot 0's values; for example,
		// robot 1's health at level 5 is 2*(100+50)=300.
		return new CharacterSelection.RoboAsset
		{
			firerateUpdates = Many(6, l => new CharacterSelection.FirerateUpdate { firerate = scale * 0.5f / (l + 1), coinCost = 10 * l }),
			damageUpdates = Many(6, l => new CharacterSelection.DamageUpdate { damage = scale * (10 + l), coinCost = 10 * l }),
			healthUpdates = Many(6, l => new CharacterSelection.HealthUpdate { health = scale * (100 + 10 * l), coinCost = 10 * l }),
		};
	}

	static UpgradeStats UpgradePanel(out CharacterSelection selection)
	{
		// Two robots are enough for roboSelectedIndex 0 and 1; the upgrade panel reads them
		// through its private link to the selection.
		selection = Make<CharacterSelection>();
		selection.roboAsset = new[] { Robo(1f), Robo(2f) };
		UpgradeStats upgrade = Make<UpgradeStats>();
		World.Set(upgrade, "characterSelectionScript", selection);
		return upgrade;
	}

	[Fact]
	public void Upgrades_ChargeCoinsRaiseTheSavedLevelAndReachTheProfileThatLevelsRead()
	{
		World.Reset(0);
		SaveState s = Menu().state;
		// Robot 1 starts at fire rate level 0, damage level 4 and health level 5, with 100 coins
		// and a single special coin.
		s.roboSelectedIndex = 1; s.coins = 100; s.spCoins = 1;
		s.firerateUpdateLevel[1] = 0; s.damageUpdateLevel[1] = 4; s.healthUpdateLevel[1] = 5;
		CharacterSelection selection;
		UpgradeStats upgrade = UpgradePanel(out selection);
		CharacterSelection.RoboAsset robo = selection.roboAsset[1];
		// One frame copies the chosen levels' stats into the save state: for the doubled robot,
		// fire rate 2*0.5/1=1, damage 2*(10+4)=28 and health 2*(100+50)=300.
		Host.Frame();
		Assert.Equal(new[] { robo.firerateUpdates[0].firerate, robo.damageUpdates[4].damage, robo.healthUpdates[5].health }, new[] { s.fireRate, s.damage, s.health });
		Assert.Equal("300", selection.healthText.text);

		// GetStats draws the panel: the cost shown is for the next level (10 coins for level 1),
		// damage at level 4 is priced in special coins, and health at level 5 has no button left.
		upgrade.GetStats();
		Assert.Equal("LVL 0", upgrade.fireRateLevelText.text);
		Assert.Equal("10", upgrade.fireRateCostText.text);
		Assert.True(upgrade.coinImage1.activeSelf);
		Assert.True(upgrade.spCoinImage2.activeSelf);
		Assert.False(upgrade.coinImage2.activeSelf);
		Assert.False(upgrade.button3.activeSelf);

		// Paying 10 coins lifts fire rate to level 1, whose rate is 2*0.5/2 = 0.5, shown with an
		// "s" suffix.
		upgrade.OnClickFireRateUpgrade();
		s = SaveManager.Instance.state;
		Assert.Equal(90, s.coins);
		Assert.Equal(1, s.firerateUpdateLevel[1]);
		Assert.Equal(robo.firerateUpdates[1].firerate, s.fireRate);
		Assert.Equal(robo.firerateUpdates[1].firerate + "s", selection.fireRateText.text);
		Assert.Equal("LVL 1", upgrade.fireRateLevelText.text);
		Assert.Equal("giftSound", Sfx().name);

		// From level 4, damage costs 50 special coins (the theory below shows 60 falling to 10),
		// so with one coin the click fails, plays the fail sound and changes nothing.
		upgrade.OnClickDamageUpgrade();
		Assert.Equal("failSound", Sfx().name);
		Assert.Equal(4, SaveManager.Instance.state.damageUpdateLevel[1]);
		Assert.Equal(1, SaveManager.Instance.state.spCoins);

		// The successful upgrade was stored at once, so a fresh run reads 90 coins and level 1.
		NextRun(5);
		SaveState later = World.Add<SaveManager>().state;
		Assert.Equal(90, later.coins);
		Assert.Equal(1, later.firerateUpdateLevel[1]);
	}

	[Theory]
	[InlineData("FireRate", "firerateUpdateLevel", 1)]
	[InlineData("Damage", "damageUpdateLevel", 2)]
	[InlineData("Health", "healthUpdateLevel", 3)]
	public void Upgrade_FromLevel4_IsPaidInSpecialCoinsAndMaxesTheStat(string stat, string levels, int button)
	{
		World.Reset(0);
		SaveState s = Menu().state;
		s.coins = 1000; s.spCoins = 60;
		((int[])typeof(SaveState).GetField(levels).GetValue(s))[0] = 4;
		CharacterSelection selection;
		UpgradeStats upgrade = UpgradePanel(out selection);
		Host.Frame();
		upgrade.GetStats();
		typeof(UpgradeStats).GetMethod("OnClick" + stat + "Upgrade").Invoke(upgrade, null);
		s = SaveManager.Instance.state;
		// The step from level 4 to 5 costs 50 special coins and no coins: 60 falls to 10 while the
		// 1000 coins stay.
		Assert.Equal(new[] { 1000, 10, 5 }, new[] { s.coins, s.spCoins, ((int[])typeof(SaveState).GetField(levels).GetValue(s))[0] });
		Assert.False(F<GameObject>(upgrade, "button" + button).activeSelf);
		// The text field is the stat name in lower case, except FireRate, which becomes fireRate;
		// for example damageLevelText.
		Assert.Equal("LVL 5", F<Text>(upgrade, (stat == "FireRate" ? "fireRate" : stat.ToLower()) + "LevelText").text);
	}

	[Fact]
	public void CareerMode_StartsOnTheSavedModeAndEachClickSwitchesAndSavesIt()
	{
		World.Reset(0);
		SaveManager save = Menu();
		// The saved mode is gyro, so the first frame must show the gyro list and hide the top-down
		// one.
		save.state.isTDCareerMode = false;
		CareerModeSelector selector = Make<CareerModeSelector>();
		Host.Frame();
		Assert.True(F<GameObject>(selector, "gyroScrollView").activeSelf);
		Assert.False(F<GameObject>(selector, "tdScrollView").activeSelf);

		selector.OnClickTDMode();
		Assert.True(F<GameObject>(selector, "tdScrollView").activeSelf);
		Assert.True(F<GameObject>(selector, "tdSelectImage").activeSelf);
		Assert.False(F<GameObject>(selector, "gyroScrollView").activeSelf);
		// The click stored the mode at once, so a fresh run loads top-down career mode.
		NextRun(5);
		Assert.True(World.Add<SaveManager>().state.isTDCareerMode);
	}

	[Fact]
	public void CareerRobots_UnlockWithEnoughStarsOnly()
	{
		World.Reset(0);
		SaveManager save = Menu();
		save.state.stars = 12;
		// One panel needs exactly the 12 stars held and the other needs 13, so the limit is shown
		// to be inclusive.
		CareerLockManager open = Make<CareerLockManager>(), shut = Make<CareerLockManager>();
		World.Set(open, "roboNumber", 4); World.Set(open, "requiredStars", 12);
		World.Set(shut, "roboNumber", 5); World.Set(shut, "requiredStars", 13);
		Host.Frame();
		Assert.True(save.IsRoboCareerUnlocked(4));
		Assert.False(save.IsRoboCareerUnlocked(5));
		// sprites[1] is the unlocked look and sprites[0] the locked one; the lock overlay shows
		// only while the robot is locked.
		Assert.Same(F<Sprite[]>(open, "sprites")[1], F<Image>(open, "mainImage").sprite);
		Assert.False(F<GameObject>(open, "lockedObj").activeSelf);
		Assert.Same(F<Sprite[]>(shut, "sprites")[0], F<Image>(shut, "mainImage").sprite);
		Assert.True(F<GameObject>(shut, "lockedObj").activeSelf);
	}

	[Fact]
	public void CareerLevelScreen_CountsStarsShowsTheLevelAndTheChosenLevelReachesPlay()
	{
		World.Reset(0);
		SaveManager save = Menu();
		SaveState s = save.state;
		// The star total of 8 is rounds won plus task bits 3 and 4: 2+1 for c09 level index 5 and
		// 3+2 for s90 index 11. Bits 0 to 2 of c09 index 0 add nothing, and that row later shows
		// ".....".
		s.c09Tasks[0] = 0b111; s.c09Tasks[5] = 1 << 3; s.c09RoundsWon[5] = 2;
		s.s90Tasks[11] = (1 << 3) | (1 << 4); s.s90RoundsWon[11] = 3;
		RoboC09Tasks levelTasks = World.Add<RoboC09Tasks>();
		// Level tasks are indexed by level number, so level 6's tasks sit at index 6, while the
		// save arrays hold level 6 at index 5.
		levelTasks.LevelTask1 = new Task[13]; levelTasks.LevelTask2 = new Task[13];
		levelTasks.LevelTask1[6] = Task.destroyAllTurrets; levelTasks.LevelTask2[6] = Task.winWithin180Secs;
		LevelTaskController screen = Make<LevelTaskController>();
		SetLevelStars levelStars = World.Add<SetLevelStars>();
		levelStars.data = new LevelStarsSerialized();
		for (int i = 0; i < 12; i++) levelStars.data.level[i].stars = Many(5, k => new GameObject("Star").AddComponent<Image>());
		CareerMenuController menu = World.Add<CareerMenuController>();
		Host.Frame();
		Assert.Equal(8, SaveManager.Instance.state.stars);
		Assert.Equal("8", SetPlayerValues.instance.starsText.text);

		// Robot 12 fills the level rows from the s90 arrays and robot 1 from the c09 arrays;
		// switching robots darkens rows that the new robot has no progress on.
		screen.OnClickRobo(12);
		Assert.Equal("*****", Lit(levelStars.data.level[11].stars));
		screen.OnClickRobo(1);
		Assert.Equal("***..", Lit(levelStars.data.level[5].stars));
		Assert.Equal(".....", Lit(levelStars.data.level[11].stars));
		Assert.Equal(".....", Lit(levelStars.data.level[0].stars));
		screen.OnClickLevel(6);
		Assert.Equal(new[] { "Robo C09", "Top Down Mode", "Robo C09: Level 6", "Destroy All Turrets", "Win Within 180s" },
			new[] { screen.playerRoboText, screen.modeText, screen.levelText, screen.task1Text, screen.task2Text }.Select(t => t.text));
		Assert.Equal("**.*.", Lit(screen.stars));
		// Icon 1 marks a done task and icon 0 an open one: task 1 is bit 3 (set) and task 2 is bit
		// 4 (clear), and 2 rounds won do not count as winning all rounds.
		Assert.Same(screen.taskStatusIcon[1], screen.task1StatusImage.sprite);
		Assert.Same(screen.taskStatusIcon[0], screen.task2StatusImage.sprite);
		Assert.Same(screen.taskStatusIcon[0], screen.winAllRoundsStatusImage.sprite);

		Text missiles = null;
		// The builder runs when scene 9 loads and creates its missile launcher, keeping the count
		// text so the test can read it after the load.
		Host.SceneBuilder = i => { if (i == 9) missiles = F<Text>(Make<LaunchMissile>(), "countText"); };
		menu.OnClickLoadLevel();
		Host.Frame();
		// Loading the chosen level stores robot 1 and level 6 as the career choice and opens scene
		// 9, where the missile count starts at 5.
		Assert.Equal(9, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(new[] { 1, 6 }, new[] { SaveManager.Instance.state.careerRoboSelected, SaveManager.Instance.state.careerRoboLevSelected });
		Assert.Equal("5", missiles.text);
	}

	[Fact]
	public void GettingStartedButton_LoadsTheGivenScene()
	{
		World.Reset(0);
		// OnClickGS takes the build index of the scene to open.
		World.Add<CareerMenuController>().OnClickGS(2);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}

	static OneHourPlayGift GiftPanel()
	{
		// All three gift components share one GameObject, so GetComponent from the gift finds the
		// message; the blink is given an Image on the button's own object.
		GameObject panel = new GameObject("HourGift");
		ComeBackGift blink = Make<ComeBackGift>(panel);
		Make<GiftRewardMessage>(panel);
		OneHourPlayGift gift = Make<OneHourPlayGift>(panel);
		Button button = F<Button>(gift, "hourGiftButton");
		World.Set(blink, "buttonImage", button.gameObject.AddComponent<Image>());
		return gift;
	}

	static void HourPassed()
	{
		// Sets the timer's tick value to now minus 3601 s, one second past an hour, so the next
		// update treats the hour as over.
		World.Set(OneHourGiftTimer.instance, "giftHourTimer", (ulong)DateTime.Now.AddSeconds(-3601).Ticks);
	}

	[Fact]
	public void HourGift_CountsDownBlinksWhenReadyAndClaimGivesABlueprint()
	{
		World.Reset(0);
		SaveManager save = Menu();
		World.Add<OneHourGiftTimer>();
		OneHourPlayGift gift = GiftPanel();
		Button button = F<Button>(gift, "hourGiftButton");
		// Just after the start the button is locked and the countdown reads "60 : 00", or a few
		// seconds less depending on timing.
		Host.Run(0.1f);
		Assert.False(button.interactable);
		Assert.Equal("GETTING!", F<Text>(gift, "giftHourInfoText").text);
		Assert.Matches("^(60 : 00|59 : 5[0-9])$", F<Text>(gift, "giftHourTimerText").text);

		HourPassed();
		Host.Frame();
		Assert.True(button.interactable);
		Assert.Equal("CLAIM!", F<Text>(gift, "giftHourInfoText").text);
		// The alpha is sampled now and again after 0.6 s to show that the blink runs while the
		// gift is ready.
		float first = button.image.color.a;
		Host.Run(0.6f);
		Assert.NotEqual(first, button.image.color.a);

		// A claim adds one blueprint, stops the blink at full alpha and shows the reward message
		// on the third background.
		gift.OnClickHourGiftButton();
		Assert.Equal(1, SaveManager.Instance.state.roboBluePrintCount);
		Assert.Equal(1f, button.image.color.a);
		GiftRewardMessage message = gift.GetComponent<GiftRewardMessage>();
		Assert.True(F<GameObject>(message, "messageGameObject").activeSelf);
		Assert.Equal("You Got Robo Blueprint", F<Text>(message, "messageText").text);
		Assert.Same(F<Sprite[]>(message, "messageBackgrounds")[2], F<Image>(message, "backgroundImage").sprite);
		// A second later the next hour has begun: the button is locked again and stays fully
		// opaque.
		Host.Run(1f);
		Assert.False(button.interactable);
		Assert.Equal(1f, button.image.color.a);
		// The blueprint was stored, so a fresh run still has it.
		NextRun(5);
		Assert.Equal(1, World.Add<SaveManager>().state.roboBluePrintCount);
	}

	[Fact]
	public void HourGift_ClaimedWaitsAnotherHourWhateverTheUpdateOrder_AndAReadyGiftStaysClaimableBackOnTheMenu()
	{
		World.Reset(0);
		Menu();
		// The panel is created before the timer here, the reverse of the previous test, so the
		// claim must hold whichever of them updates first.
		OneHourPlayGift gift = GiftPanel();
		World.Add<OneHourGiftTimer>();
		Host.Frame();
		HourPassed();
		Host.Run(0.1f);
		// After the claim the button stays locked even though the hour had passed before it.
		gift.OnClickHourGiftButton();
		Host.Run(0.1f);
		Assert.False(F<Button>(gift, "hourGiftButton").interactable);

		// Another hour passes, the menu is left for scene 4 and reopened, and the builder makes a
		// new panel on the menu load; the test creates no second timer, so the panel's ready state
		// comes from the earlier one.
		HourPassed();
		Host.Run(0.1f);
		Host.SceneBuilder = i => { if (i == 0) gift = GiftPanel(); };
		SceneManager.LoadScene(4);
		SceneManager.LoadScene(0);
		Host.Run(0.1f);
		Assert.True(F<Button>(gift, "hourGiftButton").interactable);
		Assert.Equal("CLAIM!", F<Text>(gift, "giftHourInfoText").text);
	}

	[Fact]
	public void Audio_PicksMusicByScene_AndPlaysEachEffectAtItsVolume()
	{
		World.Reset(0);
		AudioManager audio = Make<AudioManager>();
		AudioSource music = F<AudioSource>(audio, "music"), sfx = F<AudioSource>(audio, "sfx");
		AudioClip[] clips = F<AudioClip[]>(audio, "musicClips");
		// Scenes 28 to 31 take clip scene minus 27, that is 1 to 4, and scene 27 takes clip 4 as
		// well.
		foreach (int scene in new[] { 28, 29, 30, 31 })
		{
			SceneManager.LoadScene(scene);
			Assert.Same(clips[scene - 27], music.clip);
		}
		SceneManager.LoadScene(27);
		Assert.Same(clips[4], music.clip);
		SceneManager.LoadScene(5);
		// For other scenes, such as 5, the test only checks that one of the music clips is set and
		// playing.
		Assert.Contains(music.clip, clips);
		Assert.True(music.isPlaying);

		Action[] plays = { audio.PlayClickSound, audio.PlayGiftSound, audio.PlayWhooshSound, audio.PlayFailSound, audio.PlaySelectSound, audio.PlayLaserSound };
		string[] names = { "clickSound", "giftSound", "whooshSound", "failSound", "selectSound", "laserSound" };
		// The volumes follow the order of plays and names; for example the fail sound plays at
		// 0.25.
		float[] volumes = { 0.5f, 1f, 0.75f, 0.25f, 0.3f, 0.3f };
		for (int i = 0; i < plays.Length; i++)
		{
			plays[i]();
			// Name and volume are compared as one string, so a failure shows both.
			Assert.Equal(names[i] + " " + volumes[i], sfx.clip.name + " " + sfx.volume);
			Assert.True(sfx.isPlaying);
		}
	}

	/// <summary>
	/// Escape quits only in scene 0; in either scene the screen is kept from sleeping.
	/// </summary>
	[Theory]
	[InlineData(0, true)]
	[InlineData(4, false)]
	public void BackButton_QuitsOnTheMenuOnly_AndTheScreenNeverSleeps(int scene, bool quits)
	{
		World.Reset(scene);
		World.Add<BackButtonAndSleepModeLogic>();
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(quits, Host.QuitCalled);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	/// <summary>
	/// 1920x1080 is exactly 16:9 and gives match 1 (height); 1024x768 is narrower, 4:3, and gives 0
	/// (width).
	/// </summary>
	[Theory]
	[InlineData(1920, 1080, 1f)]
	[InlineData(1024, 768, 0f)]
	public void CanvasScaler_MatchesHeightFrom16By9AndWidthBelow(int width, int height, float match)
	{
		World.Reset(0);
		Screen.width = width;
		Screen.height = height;
		// The names are fully qualified because two CanvasScaler types are in use: the UI scaler
		// is the one adjusted, and the TELROLIX component sits beside it on the same object.
		UnityEngine.UI.CanvasScaler scaler = World.Add<UnityEngine.UI.CanvasScaler>();
		// Starting from 0.5 means that either expected result shows the component has changed it.
		scaler.matchWidthOrHeight = 0.5f;
		scaler.gameObject.AddComponent<TELROLIX.UI.CanvasScaler>();
		Host.Frame();
		Assert.Equal(match, scaler.matchWidthOrHeight);
	}
}
