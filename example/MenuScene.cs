// The menu scene (GameMenu), built as its scene file would be: the title, the level map with its start panel and
// loadout, settings, achievements, info, the exit dialog, and the objects kept across scenes (DataManager,
// AdManagerUnity, Purchaser, NextSceneCanvas).
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	/// <summary>
	/// Builds GameMenu's objects in the order they wake. Obj makes each one inactive, and Build
	/// switches on only those marked active after this method returns, so every field set here is
	/// in place before any component's Awake or OnEnable runs.
	/// </summary>
	static void BuildMenu()
	{
		// Sounds fills the SoundManager's null AudioClip, AudioClip[] and AudioSource fields with
		// blank placeholders named after each field.
		Sounds(Add<SoundManager>("SoundManager"));
		Add<DataManager>("DataManager");
		var gm = Sounds(Add<GameManagerBehavior>("GameManager"));
		Add<InitMachineInfo>("InitMachineInfo");
		Add<AdManagerUnity>("AdManagerUnity");
		Add<Purchaser>("Purchaser");
		// Add returns the component, so the NextSceneAnimation's GameObject becomes the parent of
		// the Gate Animator.
		Add<Animator>("Gate", Add<NextSceneAnimation>("NextSceneCanvas").gameObject);
		var lb = Add<LeaderboardController>("LeaderboardController");
		// Three of these ids, CountLevelPass, VictoryTimes and WinHard, are the same strings as
		// achievement keys below.
		lb.LEADERBOARD_WIN_HARD = "WinHard"; lb.LEADERBOARD_WIN_MEDIUM = "WinMedium"; lb.LEADERBOARD_WIN_EASY = "WinEasy";
		lb.LEADERBOARD_LEVEL_UNLOCK = "CountLevelPass"; lb.LEADERBOARD_VICTORY_TIMES = "VictoryTimes"; lb.LEADERBOARD_TOTAL_COINS = "Money";
		// Prefabs stays inactive, so the templates under it, such as AchievementItem, are never
		// active in the hierarchy.
		var prefabs = Obj("Prefabs", null, false);
		var canvas = Obj("Canvas");

		// The title, with the gradient text.
		var start = Add<StartGame>("StartGame", canvas);
		var title = start.panelStart = Obj("panelStart", canvas);
		var text = Txt("title", title, "TOWER DEFENCE");
		var gradient = text.gameObject.AddComponent<UITextGradient>();
		gradient.m_color1 = Color.yellow;
		gradient.m_color2 = Color.red;
		text.gameObject.AddComponent<SetDirty>().m_graphic = text;
		// Each button goes into its StartGame field and gets an AudioSource whose clip is named
		// after the button.
		foreach (var b in new[] { start.btn_Start = Btn("btn_Start", title), start.btn_More = Btn("btn_More", title) })
			b.gameObject.AddComponent<AudioSource>().clip = new AudioClip(b.name);

		// The map: level panels with their stars, the level's start panel and the loadout.
		var sel = Add<SelectLevel>("SelectLevel", canvas);
		// panelMap starts hidden, so everything under it shows only once the map is opened.
		var map = start.panelMap = sel.panelMap = Obj("panelMap", canvas, false);
		start.btn_Setting = sel.btn_Setting = Btn("btn_Setting", canvas);
		sel.text_TotalStar = Txt("text_TotalStar", map);
		var scroll = Add<ScrollRect>("ScrollMain", map).gameObject;
		scroll.AddComponent<ScrollMain>();
		sel.btn_Level = new Button[20];
		sel.panel_Level = new GameObject[20];
		for (int i = 0; i < 20; i++)
		{
			// Names count from 1 and StarLevel.level counts from 0: for i = 0 this gives
			// panel_Level1 with level 0.
			var p = sel.panel_Level[i] = Obj("panel_Level" + (i + 1), scroll, false);
			sel.btn_Level[i] = Btn("btn_Level" + (i + 1), p);
			var s = p.AddComponent<StarLevel>();
			s.level = i;
			// The three star texts start hidden.
			GameObject Star(int n) => Txt("obj" + n, p, "Level" + (i + 1) + " star", false).gameObject;
			(s.obj1, s.obj2, s.obj3) = (Star(1), Star(2), Star(3));
		}
		var pop = sel.panelStart = Obj("panelStart", map);
		(sel.btn_Easy, sel.btn_Medium, sel.btn_Hard) = (Btn("btn_Easy", pop), Btn("btn_Medium", pop), Btn("btn_Hard", pop));
		var pick = Add<PickGun>("panel_PickGun", map, false);
		sel.panel_PickGun = pick.gameObject;
		pick.gunWar = new GameObject[10];
		for (int t = 1; t <= 10; t++)
		{
			// A for loop shares one t across all iterations, so without this copy every lambda
			// would see t = 11 once the loop ends.
			int gun = t;
			Btn("AddGunWar" + t, pick.gameObject, () => pick.AddGunWar(gun));
			var c = Add<ChooseGun>("gunWar" + t, pick.gameObject, false);
			// gunWar[t - 1] is the index PickGun uses for tower type t.
			pick.gunWar[t - 1] = c.panel_Gun = c.gameObject;
			c.Gun = Btn("Gun" + t, c.gameObject, c.OnclickGun);
			c.valueGun = t;
		}
		Btn("PlayGame", pick.gameObject, pick.PlayGame);
		sel.btn_Upgrade = Btn("btn_Upgrade", map);
		sel.btn_Ranking = Btn("btn_Ranking", map);
		Add<CheckLeaderboardAvailable>("CheckLeaderboardAvailable", canvas).LeaderboardBtn = sel.btn_Ranking.gameObject;
		// The button's click calls the ShareScreenShot component's ButtonShare method.
		Btn("ButtonShare", map, Add<ShareScreenShot>("ShareScreenShot", canvas).ButtonShare);

		// Achievements, with the menu badge.
		sel.btn_Achievement = Btn("btn_Achievement", map);
		// The badge is hidden under the achievement button until the GameManager shows it.
		gm.RedCircle = Obj("RedCircle", sel.btn_Achievement.gameObject, false);
		gm.Text_Achi = Txt("Text_Achi", gm.RedCircle);
		var ach = Add<Achievements>("panel_Achievement", canvas, false);
		sel.panel_Achievement = gm.panel_Achi = ach.panel_Achievements = ach.gameObject;
		ach.GameObject_parent = canvas;
		ach.panel_Scroll = Obj("panel_Scroll", ach.gameObject);
		ach.panel_AchiScroll = Obj("panel_AchiScroll", ach.panel_Scroll);
		// Fill creates an object under the panel for each public Button or Text field that is
		// still null, named after the field.
		Fill(ach, ach.gameObject);
		var item = Sounds(Add<AchiementItem>("AchievementItem", prefabs));
		item.DoneAchi = Txt("DoneAchi", item.gameObject, "DONE").gameObject;
		Fill(item, item.gameObject);
		ach.AchievementItem = item.gameObject;
		// There are six entries: Achi's target becomes totalProgress and money is the reward.
		ach.achi = new[] {
			Achi("Pass", "levels", "CountLevelPass", 3, 100), Achi("Win", "battles", "VictoryTimes", 5, 200),
			Achi("Win", "hard battles", "WinHard", 3, 300), Achi("Kill", "golems", "KillGolem", 20, 200),
			Achi("Kill", "mystics", "KillMystic", 20, 200), Achi("Kill", "enemies", "CountAllEnemiesIsKilled", 500, 500) };

		// Settings, with the reset warning and the leaderboard's log-out.
		var set = Settings(canvas);
		sel.panel_Setting = set.gameObject;
		// The log-out button goes into the settings panel's button row that Settings created.
		Btn("OnLogOut", set.panel_Button, lb.OnLogOut);

		// Info: enemy and tower pages.
		var inf = Add<Infor>("panel_infor", canvas, false);
		inf.panel_infor = inf.gameObject;
		inf.GameObject_parent = canvas;
		inf.panel_Button = Obj("panel_Button", inf.gameObject);
		inf.panel_Scroll = Obj("panel_Scroll", inf.gameObject);
		inf.panel_Enemy = Txt("panel_Enemy", inf.panel_Scroll, "enemy page").gameObject;
		inf.panel_Tower = Txt("panel_Tower", inf.panel_Scroll, "tower page", false).gameObject;
		// btn_TowerOn is made hidden here, so Fill skips it because the field is no longer null.
		inf.btn_TowerOn = Btn("btn_TowerOn", inf.panel_Button, null, false);
		Fill(inf, inf.panel_Button);
		Btn("btn_Infor", map, () => inf.gameObject.SetActive(true));

		// Exit: the map's exit button and the back key open the exit dialog.
		var exit = sel.Panel_Exit = Obj("Panel_Exit", canvas, false);
		Txt("text_Exit", exit, "Exit the game?");
		// btn_No only hides the dialog.
		Btn("btn_No", exit, () => exit.SetActive(false));
		sel.btn_Exit = Btn("btn_Exit", map);
		var esc = Add<EscapeEvent>("EscapeEvent", canvas);
		esc.leaveTheApplication = true;
		// The escape key command reaches this EscapeEvent, which is linked to the exit dialog.
		esc.dialog_load = exit;
	}

	static Achievement Achi(string infor1, string infor2, string key, int target, int money) =>
		new Achievement { infor1 = infor1, infor2 = infor2, key = key, totalProgress = target, money = money };
}
