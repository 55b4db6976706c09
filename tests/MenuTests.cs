// The menu scene (GameMenu), built by the example's builder and driven as a player would: first launch,
// title, map, level and difficulty, loadout, settings, achievements, info, leaderboard, share, exit and ads.
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Runs each named click in order and stops at the first one whose result text isn't empty.
	/// Every click made through this helper must return an empty result. A refused click returns a
	/// message instead, such as "no active button ..." in the achievements test.
	/// </summary>
	static void Click(params string[] names)
	{
		foreach (var n in names) Assert.Equal("", Host.Do("click " + n));
	}

	static GameObject Find(string name) => GameObject.Find(name);
	static T Get<T>() where T : Object => Object.FindObjectOfType<T>();
	static int Pref(string key) => PlayerPrefs.GetInt(key);

	// The menu started again over saved progress, as a later launch (or a return from another scene) would.
	static void Relaunch()
	{
		SceneManager.LoadScene("GameMenu");
		// The short run lets the reloaded scene's start-up code execute before the caller reads
		// PlayerPrefs or scene objects.
		Engine.Run(0.04f);
	}

	// Start on the title, then the map once the title has slid out.
	static void Map()
	{
		Click("btn_Start");
		// 1.1 seconds covers the slide. The title test shows the map's level buttons still absent
		// at 0.9 seconds and present by 1.1.
		Host.Do("wait 1.1");
	}

	[Fact]
	public void FirstLaunchWritesDefaultsAndALaterOneKeepsProgress()
	{
		Host.Start();
		// On a first launch, each of these flags starts at 1.
		foreach (var k in new[] { "Music", "Sound", "Grid", "Vibrate", "TutNum" }) Assert.Equal(1, Pref(k));
		Assert.Equal("10000", PlayerPrefs.GetString("NumberGun"));
		Assert.Equal(500, Pref("Money"));
		// The -1 default tells an unset key apart from one written as 0. These checks therefore
		// prove that the first launch writes Gems and StarIce, not just that they read as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Gems", -1));
		Assert.Equal(0, PlayerPrefs.GetFloat("StarIce", -1));
		// Both the damage and the rate of each of the ten Machine<N> stat pairs start at 1.
		for (int i = 1; i <= 10; i++)
		{
			Assert.Equal(1, PlayerPrefs.GetFloat("Machine" + i + "Damage"));
			Assert.Equal(1, PlayerPrefs.GetFloat("Machine" + i + "Rate"));
		}
		Assert.True(SoundManager.instance.musicSource.isPlaying);
		// These instances are captured before the relaunch and compared by reference afterwards.
		var kept = new Object[] { DataManager.Instance, AdManagerUnity.Instance, Purchaser.Instance, NextSceneAnimation.Instance };

		// A first launch would overwrite these values. After the relaunch each one must survive,
		// and TutNum must keep its first-launch 1.
		PlayerPrefs.SetInt("Money", 900);
		PlayerPrefs.SetInt("Gems", 7);
		PlayerPrefs.SetInt("Grid", 2);
		PlayerPrefs.SetFloat("Machine3Damage", 1.5f);
		PlayerPrefs.SetFloat("StarIce", 2);
		PlayerPrefs.SetString("NumberGun", "13000");
		Relaunch();
		Assert.Equal((900, 7, 2, 1), (Pref("Money"), Pref("Gems"), Pref("Grid"), Pref("TutNum")));
		Assert.Equal((1.5f, 2f), (PlayerPrefs.GetFloat("Machine3Damage"), PlayerPrefs.GetFloat("StarIce")));
		Assert.Equal("13000", PlayerPrefs.GetString("NumberGun"));
		Assert.True(SoundManager.instance.musicSource.isPlaying);
		Assert.Equal("SoundMap", SoundManager.instance.musicSource.clip.name);
		// The objects kept across scenes stay single: the new scene's copies remove themselves.
		Assert.Equal(kept, new Object[] { DataManager.Instance, AdManagerUnity.Instance, Purchaser.Instance, NextSceneAnimation.Instance });
		Assert.Single(Object.FindObjectsOfType<Purchaser>());
		Assert.Single(Object.FindObjectsOfType<AdManagerUnity>());
		Assert.Single(Object.FindObjectsOfType<DataManager>());
		Assert.Single(Object.FindObjectsOfType<NextSceneAnimation>());
	}

	[Fact]
	public void StartSlidesTheTitleOutThenShowsTheMap()
	{
		Host.Start();
		Click("btn_More");
		Click("btn_Start");
		Host.Do("wait 0.9");
		Assert.DoesNotContain("btn_Level1", Host.Do("show"));
		Host.Do("wait 0.2");
		Assert.Contains("btn_Level1", Host.Do("show"));
		// Once the slide ends, the title panel rests at (0, 350).
		Assert.Equal(new Vector2(0, 350), Get<StartGame>().panelStart.GetComponent<RectTransform>().anchoredPosition);
	}

	[Theory]
	[InlineData(0, 0f)]
	[InlineData(10, 0f)]
	[InlineData(12, 0.2f)]
	[InlineData(25, 25 / 60f)]
	public void MapShowsPassedLevelsStarsAndScroll(int passed, float scroll)
	{
		Host.Start();
		PlayerPrefs.SetInt("CountLevelPass", passed);
		PlayerPrefs.SetInt("StarCount", 7);
		PlayerPrefs.SetInt("StarLevel_0", 2);
		Relaunch();
		Map();
		var sel = Get<SelectLevel>();
		// Panels 0 through passed are shown. With passed 0 only the first level is open, and with
		// 25 all twenty checked panels are.
		for (int i = 0; i < 20; i++) Assert.Equal(i <= passed, sel.panel_Level[i].activeInHierarchy);
		Assert.Contains("text_TotalStar: X 7", Host.Do("show"));
		var stars = sel.panel_Level[0].GetComponent<StarLevel>();
		// StarLevel_0 = 2 lights the first two of level 1's three stars.
		Assert.Equal((true, true, false), (stars.obj1.activeSelf, stars.obj2.activeSelf, stars.obj3.activeSelf));
		// The cases expect 0 for ten passed levels or fewer and passed/60 above that. For example,
		// 12 passed gives 12/60 = 0.2.
		Assert.Equal(scroll, Get<ScrollRect>().horizontalNormalizedPosition);
	}

	[Fact]
	public void LevelButtonStoresTheLevelAndEachDifficultyItsGrade()
	{
		Host.Start();
		PlayerPrefs.SetInt("CountLevelPass", 2);
		Relaunch();
		Map();
		var sel = Get<SelectLevel>();
		var pop = sel.panelStart.transform;
		// The level popup starts hidden at scale zero and reaches full scale within half a second
		// of a level click.
		Assert.Equal(Vector3.zero, pop.localScale);
		Click("btn_Level3");
		Host.Do("wait 0.5");
		// Level is saved zero-based, so btn_Level3 stores 2. CountLevelPass 2 is what makes that
		// button reachable.
		Assert.Equal(2, Pref("Level"));
		Assert.Equal(Vector3.one, pop.localScale);
		string[] grades = { "btn_Easy", "btn_Medium", "btn_Hard" };
		// Easy, Medium and Hard save Grade 1, 2 and 3. Each choice opens the gun picker and
		// shrinks the popup back to zero.
		for (int g = 0; g < 3; g++)
		{
			Click(grades[g]);
			Assert.Equal(g + 1, Pref("Grade"));
			Assert.True(sel.panel_PickGun.activeSelf);
			Assert.Equal(Vector3.zero, pop.localScale);
		}
	}

	[Fact]
	public void LoadoutAddsAndRemovesGunsButNeverTheLastThenStartsTheBattle()
	{
		Host.Start();
		Map();
		Click("btn_Level1", "btn_Medium");
		string Guns() => PlayerPrefs.GetString("NumberGun");
		// Tapping the only gun in the loadout leaves it in place: NumberGun stays 10000 and the
		// Gun1 object remains.
		Click("Gun1");
		Host.Do("wait 0.3");
		Assert.Equal("10000", Guns());
		Assert.NotNull(Find("Gun1"));
		// Three adds, one of them repeated, take the saved string from 10000 to 13a00.
		Click("AddGunWar3", "AddGunWar3", "AddGunWar10");
		Assert.Equal("13a00", Guns());
		// Tapped together, before their shrink ends: the last one still stays.
		Click("Gun1", "Gun3", "Gun10");
		Host.Do("wait 0.3");
		Assert.Equal("00a00", Guns());
		Assert.Equal((false, false, true), ((bool)Find("Gun1"), (bool)Find("Gun3"), (bool)Find("Gun10")));
		// Five more adds give 24a56, with no Gun7 object. The string is unchanged after the battle
		// scene loads.
		Click("AddGunWar2", "AddGunWar4", "AddGunWar5", "AddGunWar6", "AddGunWar7");
		Assert.Equal("24a56", Guns());
		Assert.Null(Find("Gun7"));
		Click("PlayGame");
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
		Assert.Equal("24a56", Guns());
	}

	[Fact]
	public void SettingsToggleMusicSoundVibrateAndGridThenReset()
	{
		Host.Start();
		Click("btn_Setting");
		var music = SoundManager.instance.musicSource;
		Click("btn_MusicOn");
		// Turning music off saves 0, stops the music source and hides the On button. Turning it
		// back on saves 1 and restarts the SoundMap clip.
		Assert.Equal((0, false), (Pref("Music"), music.isPlaying));
		Assert.Null(Find("btn_MusicOn"));
		Click("btn_MusicOff");
		Assert.Equal((1, true, "SoundMap"), (Pref("Music"), music.isPlaying, music.clip.name));
		Click("btn_SoundOn");
		Assert.Equal(0, Pref("Sound"));
		Click("btn_SoundOff");
		Assert.Equal(1, Pref("Sound"));
		// VibrateCount counts vibrations. Switching vibrate back on buzzes exactly once, while
		// switching it off must not.
		int buzz = Handheld.VibrateCount;
		Click("btn_VibrateOn");
		Assert.Equal(0, Pref("Vibrate"));
		Click("btn_VibrateOff");
		Assert.Equal((1, buzz + 1), (Pref("Vibrate"), Handheld.VibrateCount));
		// Grid: off 0, on 1, always 2; the reopened panel shows the saved choice.
		(string click, int grid)[] steps = { ("btn_GridOn", 0), ("btn_GridOff", 1), ("btn_AlwayOff", 2), ("btn_AlwayOn", 0), ("btn_AlwayOff", 2) };
		foreach (var (click, grid) in steps)
		{
			Click(click);
			Assert.Equal(grid, Pref("Grid"));
		}
		// Closing and reopening the settings panel must show the saved grid value 2, with GridOn
		// hidden and AlwayOn shown.
		Click("btn_Back", "btn_Setting");
		Assert.Equal((false, true), ((bool)Find("btn_GridOn"), (bool)Find("btn_AlwayOn")));
		// The reset dialog must close through its Back button and through its Reset button alike.
		foreach (var close in new[] { "Back", "Reset" })
		{
			Click("btn_Reset");
			Assert.NotNull(Find("panel_Reset"));
			Click(close);
			Assert.Null(Find("panel_Reset"));
		}
		Click("btn_Back");
		Assert.Null(Find("panel_Setting"));
	}

	[Fact]
	public void AchievementsListClaimableFirstPayOnceAndBadgeCountsThem()
	{
		Host.Start();
		// Several inputs are set here: one level passed, WinHard 3, KillGolem 25, and achievement
		// 3 already marked claimed via Achi3. With these, exactly one reward is claimable, so the
		// map's badge reads "1".
		PlayerPrefs.SetInt("CountLevelPass", 1);
		PlayerPrefs.SetInt("WinHard", 3);
		PlayerPrefs.SetInt("KillGolem", 25);
		PlayerPrefs.SetInt("Achi3", 1);
		Relaunch();
		Map();
		var gm = Get<GameManagerBehavior>();
		Assert.Equal((true, "1"), (gm.RedCircle.activeSelf, gm.Text_Achi.text));
		Click("btn_Achievement");
		var list = Get<Achievements>().panel_AchiScroll.transform;
		var items = Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).GetComponent<AchiementItem>()).ToArray();
		// Items appear with the single claimable one first and the already claimed one, Id 3,
		// last.
		Assert.Equal(new[] { 2, 0, 1, 4, 5, 3 }, items.Select(x => x.Id));
		// The level achievement shows its progress as 1 of 3, with the count coloured.
		Assert.Equal("Pass <color=yellow>1/3</color> levels", items[1].text_infor.text);
		Assert.Equal((true, false), (items[0].btn_Money.gameObject.activeSelf, items[0].DoneAchi.activeSelf));
		Assert.Equal((false, true), (items[5].btn_Money.gameObject.activeSelf, items[5].DoneAchi.activeSelf));
		// Claiming pays 300 (Money 500 to 800) and saves Achi2 = 1. A second click finds no active
		// button and pays nothing.
		Click("btn_Money");
		Assert.Equal((800, 1), (Pref("Money"), Pref("Achi2")));
		Assert.True(items[0].DoneAchi.activeSelf);
		Assert.Equal("no active button btn_Money", Host.Do("click btn_Money"));
		Assert.Equal(800, Pref("Money"));
		Click("btn_Back");
		// One second after the panel closes, the badge is hidden and its text cleared.
		Host.Do("wait 1");
		Assert.Equal((false, ""), (gm.RedCircle.activeSelf, gm.Text_Achi.text));
	}

	[Fact]
	public void InfoSwitchesEnemyAndTowerPagesAndBackCloses()
	{
		Host.Start();
		Map();
		Click("btn_Infor");
		// Within 1.4 seconds the info panel's scroll content settles at the origin.
		Host.Do("wait 1.4");
		var inf = Get<Infor>();
		Assert.Equal(Vector2.zero, inf.panel_Scroll.GetComponent<RectTransform>().anchoredPosition);
		// Each Off button shows its own page and that page's On button. The Tower page is tried
		// first, then Enemy.
		foreach (var enemy in new[] { false, true })
		{
			Click(enemy ? "btn_EnemyOff" : "btn_TowerOff");
			Assert.Equal((enemy, !enemy), (inf.panel_Enemy.activeSelf, inf.panel_Tower.activeSelf));
			Assert.Equal((enemy, !enemy), (inf.btn_EnemyOn.gameObject.activeSelf, inf.btn_TowerOn.gameObject.activeSelf));
		}
		Click("btn_Back");
		Assert.Null(Find("panel_infor"));
	}

	[Fact]
	public void SignedInAtStartRankingPostsTotalsAndLogOutStopsPosting()
	{
		// Scores and the static sign-in flag persist between tests. Both are reset so that
		// Host.Start's sign-in posts the starting 500 Money afresh.
		PlayGamesPlatform.Scores.Clear();
		LeaderboardController.isSignInLB = false;
		Host.Start();
		Assert.Equal(500, PlayGamesPlatform.Scores["Money"]);
		(string key, int value)[] totals = { ("WinHard", 2), ("WinMedium", 3), ("WinEasy", 4), ("CountLevelPass", 5), ("VictoryTimes", 6), ("Money", 700) };
		foreach (var (k, v) in totals) PlayerPrefs.SetInt(k, v);
		Map();
		Click("btn_Ranking");
		// Opening the ranking posts every total under its own key.
		foreach (var (k, v) in totals) Assert.Equal(v, PlayGamesPlatform.Scores[k]);
		// After logging out, the ranking posts nothing. The Money score therefore stays 700 even
		// though the saved value is now 9000.
		Click("btn_Setting", "OnLogOut", "btn_Back");
		Assert.False(Social.localUser.authenticated);
		PlayerPrefs.SetInt("Money", 9000);
		Click("btn_Ranking");
		Assert.Equal(700, PlayGamesPlatform.Scores["Money"]);
	}

	[Fact]
	public void ShareSavesAScreenSizedPngAndSharesTheTotals()
	{
		Host.Start();
		PlayerPrefs.SetInt("CountLevelPass", 4);
		PlayerPrefs.SetInt("VictoryTimes", 6);
		Map();
		// The share writes to a fixed file name. Deleting it first means the read below can only
		// succeed if this click wrote the file.
		var file = Path.Combine(Application.temporaryCachePath, "shared img.png");
		File.Delete(file);
		Click("ButtonShare");
		var png = File.ReadAllBytes(file);
		// Reads a big-endian 32-bit integer. In a PNG, the IHDR width and height sit at byte
		// offsets 16 and 20.
		int Be(int at) => png[at] << 24 | png[at + 1] << 16 | png[at + 2] << 8 | png[at + 3];
		Assert.Equal((1920, 1080), (Be(16), Be(20)));
		Assert.Equal(file, NativeShare.Last.file);
		// The shared text joins the saved level and victory counts with the starting 500 coins.
		Assert.Contains("Total Level Unlock: 4 |Victory Times: 6|My Total Coins|500", NativeShare.Last.text);
	}

	[Fact]
	public void ExitAndBackKeyOpenTheExitDialogOrLoadTheirScene()
	{
		Host.Start();
		Map();
		Click("btn_Exit");
		Assert.NotNull(Find("Panel_Exit"));
		Click("btn_No");
		Assert.Null(Find("Panel_Exit"));
		// The escape key opens the same exit dialog as btn_Exit.
		Host.Do("key escape");
		Assert.NotNull(Find("Panel_Exit"));
		Click("btn_No");
		// Without the dialog the back key loads the script's scene, and with none it does nothing.
		var esc = Get<EscapeEvent>();
		esc.leaveTheApplication = false;
		Host.Do("key escape");
		// Unity's bool conversion is false once a component is destroyed. Here the component
		// survives, so this escape loaded no scene.
		Assert.True(esc);
		Assert.Null(Find("Panel_Exit"));
		esc.sceneName = "GameMenu";
		Host.Do("key escape");
		// Loading GameMenu destroys the old EscapeEvent, and the reloaded scene brings a new live
		// one.
		Assert.False(esc);
		Assert.True(Get<EscapeEvent>());
	}

	[Fact]
	public void SettingsAndExitShowAdsThatFinishWithoutPayingTheMenu()
	{
		Host.Start();
		Map();
		// The button's onClick is invoked directly. The ad is showing right afterwards, and one
		// engine frame finishes it without changing Money.
		Find("btn_Exit").GetComponent<Button>().onClick.Invoke();
		Assert.True(Advertisement.isShowing);
		Engine.Frame();
		Assert.False(Advertisement.isShowing);
		Assert.Equal(500, Pref("Money"));
		// Settings show a video one time in four.
		var setting = Find("btn_Setting").GetComponent<Button>();
		int videos = 0;
		// One video in four over 40 openings averages 10. The wide 1 to 30 range keeps the random
		// draw from failing the check.
		for (int i = 0; i < 40; i++)
		{
			setting.onClick.Invoke();
			if (Advertisement.isShowing) videos++;
			Click("btn_Back");
		}
		Assert.InRange(videos, 1, 30);
		Assert.Equal(500, Pref("Money"));
	}
}
