// The battle scenes (Level1..Level20), loaded as the menu's loadout leaves them and played with the
// player's commands: build, waves, enemies, towers, speed and pause, in-game menu, bomb strike, defeat, victory.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The tests drive the game through Host.Do commands and direct calls. They read results from
/// PlayerPrefs, Time.timeScale, Handheld.VibrateCount and UI texts, all static state that lasts
/// between calls, so each test begins with Host.Start, either directly or through Level.
/// </summary>
public class LevelTests
{
	// A first start, then the map's choices (level, grade, loadout) and the level loaded as PlayGame loads it.
	static GameManagerBehavior Level(int n = 1, int grade = 1, string guns = "10000")
	{
		Host.Start();
		// The Level pref is zero-based: Level(4) stores 3, which is why the victory test reads
		// StarLevel_3 for level 4.
		PlayerPrefs.SetInt("Level", n - 1);
		PlayerPrefs.SetInt("Grade", grade);
		// NumberGun holds one character per loadout slot. A digit n shows Gun_playn, 'a' shows
		// Gun_play10 and '0' leaves the slot empty, as the icon checks below bear out ("1a000"
		// shows Gun_play1 and Gun_play10).
		PlayerPrefs.SetString("NumberGun", guns);
		// LoadScene only records the name. The scene is swapped in at the end of a frame, so
		// nothing of Level n exists until the Run below.
		SceneManager.LoadScene("Level" + n);
		Engine.Run(0.04f);
		// Gives null if the loaded scene holds no active GameManagerBehavior.
		return Object.FindObjectOfType<GameManagerBehavior>();
	}

	static bool Until(Func<bool> done, float seconds = 120)
	{
		// Steps one frame at a time, counting each as 0.02 s, and stops as soon as done holds. For
		// example, seconds = 2 allows at most 100 frames.
		for (int i = 0; i < seconds / 0.02f && !done(); i++) Engine.Frame();
		// done is asked once more so the result reflects the state after the last frame. False
		// means the condition never held in the allowed time.
		return done();
	}

	/// <summary>
	/// Gives null when GameObject.Find returns nothing for the name. A found object that has no
	/// Text component would throw instead.
	/// </summary>
	static string Text(string name) => GameObject.Find(name)?.GetComponent<Text>().text;
	static bool Active(string name) => GameObject.Find(name) != null;
	static SpawnEnemy Spawner => Object.FindObjectOfType<SpawnEnemy>();
	static HealthBar Bar(MoveEnemy m) => m.transform.Find("HealthBar").GetComponent<HealthBar>();

	// An enemy put on a route (from one of its waypoints) as the spawner does, with the given health.
	static MoveEnemy Walk(GameObject prefab, int route, int from = 0, float hp = 100)
	{
		var m = prefab.Spawn().GetComponent<MoveEnemy>();
		// Reads the spawner's public route field by name through reflection: route 1 reads
		// waypoints, route 3 reads waypoints3.
		m.waypoints = (GameObject[])typeof(SpawnEnemy).GetField("waypoints" + (route > 1 ? route + "" : "")).GetValue(Spawner);
		m.currentWaypoint = from;
		// Setting both fields starts the bar full at hp. An hp of 1 lets a single hit kill, which
		// the boss test relies on.
		Bar(m).maxHealth = Bar(m).currentHealth = hp;
		return m;
	}

	static GameObject Tower(string icon = "Gun_play1", string slot = "towerUI1")
	{
		// Host.Do answers an empty string when a command succeeds, so any other text fails the
		// test here.
		Assert.Equal("", Host.Do($"drag {icon} {slot}"));
		return GameObject.Find(slot).GetComponentInChildren<TowerData>().gameObject;
	}

	[Fact]
	public void MenuStartsTheLevelWithItsMoneyLivesLabelsAndLoadout()
	{
		// Each command must answer with an empty string. The waits let the start screen and the
		// scene load play out.
		Host.Start();
		foreach (var c in new[] { "click btn_Start", "wait 1.5", "click btn_Level1", "click btn_Easy", "click AddGunWar3", "click PlayGame", "wait 0.1" })
			Assert.Equal("", Host.Do(c));
		var show = Host.Do("show");
		foreach (var line in new[] { "scene Level1", "MONEYLabel: $ 500", "healthLabel: 10", "Level_Infor: LEVEL 1 - EASY", "FinalWave: ENEMIES COMING...6", "scoreIngame: 0" })
			Assert.Contains(line, show);
		// Only the loadout's icons are shown: Gun_play1, and Gun_play3, which AddGunWar3 added.
		Assert.Equal(new[] { true, false, true, false }, new[] { "Gun_play1", "Gun_play2", "Gun_play3", "Gun_play10" }.Select(Active));
		// The build grid stays hidden until an icon is dragged; the drag test shows it appearing.
		Assert.False(Active("GridMap"));
	}

	[Theory]
	[InlineData(1, 1, "$ 500", "10", "LEVEL 1 - EASY", "/ 3")]
	[InlineData(4, 3, "$ 300", "5", "LEVEL 4 - HARD", "/ 140")]
	[InlineData(20, 2, "$ 400", "7", "LEVEL 20 - MEDIUM", "/ 140")]
	[InlineData(13, 1, "$ 500", "10", "LEVEL 13 - EASY", "/ 155")]
	public void MoneyLivesAndWavesFollowTheGrade(int n, int grade, string money, string lives, string label, string waves)
	{
		Host.Start();
		// Unlike Level, this sets Grid to 2, and GridMap is then shown without any drag.
		PlayerPrefs.SetInt("Grid", 2);
		PlayerPrefs.SetInt("Grade", grade);
		PlayerPrefs.SetString("NumberGun", "5a000");
		SceneManager.LoadScene("Level" + n);
		Engine.Run(0.1f);
		var gm = Object.FindObjectOfType<GameManagerBehavior>();
		// Money and lives follow only the grade: grade 1 gives $500 and 10 lives, grade 2 gives
		// $400 and 7, grade 3 gives $300 and 5. The wave total is the level's own.
		Assert.Equal(new[] { money, lives, label, waves }, new[] { gm.MONEYLabel, gm.healthLabel, gm.Level_Infor, gm.waveMax }.Select(t => t.text));
		Assert.Equal(new[] { false, true, true }, new[] { "Gun_play1", "Gun_play5", "Gun_play10" }.Select(Active));
		Assert.True(Active("GridMap"));
	}

	[Fact]
	public void WavesCountDownSpawnOnTheirRoutesAndAdvanceOnceAllAreGone()
	{
		var gm = Level();
		// The countdown starts at 6 and has ticked down once after 1.1 s.
		Host.Do("wait 1.1");
		Assert.Equal("ENEMIES COMING...5", Text("FinalWave"));
		// After 7.1 s in all, wave 1 has begun and WavesPass already counts it.
		Host.Do("wait 6");
		Assert.Equal(("WAVE 1 ", "/ 3", 1), (Text("waveLabel"), Text("waveMax"), PlayerPrefs.GetInt("WavesPass")));
		var first = GameObject.FindGameObjectWithTag("Enemy");
		Assert.Equal(("1Enemy(Clone)", 16f), (first.name, first.transform.position.y));
		// A tower on towerUI1 kills the wave, so the break between waves can come.
		Tower();
		Assert.True(Until(() => Active("timeBetween2Turn")));
		// Three kills are counted and give 30 points. gm.Wave is 1 once the first wave is over,
		// and the break countdown shows 5.
		Assert.Equal((1, "5", 3, 30), (gm.Wave, Text("timeBetween2Turn"), PlayerPrefs.GetInt("CountAllEnemiesIsKilled"), gm.Score));
		Host.Do("wait 1.1");
		Assert.Equal("4", Text("timeBetween2Turn"));
		Host.Do("wait 4");
		Assert.Equal(("WAVE 2 ", 2), (Text("waveLabel"), PlayerPrefs.GetInt("WavesPass")));
		// Once gm.Wave reaches 2, the wave label hides and FINAL WAVE! shows in its place.
		Assert.True(Until(() => gm.Wave == 2));
		Assert.Equal(("FINAL WAVE!", false), (Text("FinalWave"), Active("waveLabel")));
	}

	[Theory]
	[InlineData(1, 2f)]
	[InlineData(2, 1.76f)]
	[InlineData(3, 1.5f)]
	public void HarderGradesShortenTheSpawnIntervals(int grade, float interval)
	{
		Level(1, grade);
		// 7.1 s passes the six-second countdown, so the first wave is spawning.
		Host.Do("wait 7.1");
		Assert.Equal(interval, Spawner.spawnInterval[0], 4);
		// 1.5 intervals (2.64 s on grade 2) end halfway between two spawns, so small frame timing
		// cannot change the count. The count is 2, which means the first spawn came at the wave's
		// start.
		Engine.Run(1.5f * interval);
		Assert.Equal(2, Spawner.enemiesSpawned[0]);
	}

	[Fact]
	public void TimedLevelShowsItsClockKillsAndTarget()
	{
		var gm = Level(4);
		// 8.5 s in, the two-minute clock shows 01:59, nothing has been killed against a target of
		// 120, and gm.Wave stays 0.
		Host.Do("wait 8.5");
		Assert.Equal(("01:59", "KILL 0 ", "/ 120", 0), (Text("timeCount"), Text("KilledText"), Text("waveMax"), gm.Wave));
		Assert.True(Until(() => gm.Wave == 1, 20));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TimedLevelEndsInVictoryOnlyWhenTheKillsReachTheTarget(bool enough)
	{
		var gm = Level(9, 2);
		Host.Do("wait 7.2");
		// timeUp = 1 makes the level's clock run out about a second later, inside the 2 s wait.
		Object.FindObjectOfType<SpawnEnemyInTime>().timeUp = 1;
		// Setting the kills to MaxWave meets the target. Without it, the same timeout ends in
		// defeat.
		if (enough) gm.KillInLevel = gm.MaxWave;
		Host.Do("wait 2");
		Assert.Equal((enough, !enough, enough ? 0 : 1), (Active("panel_Victory"), Active("panel_GameOver"), PlayerPrefs.GetInt("DefeatTimes")));
		// One more second leaves DefeatTimes unchanged, so a defeat is counted only once.
		Host.Do("wait 1");
		Assert.Equal(enough ? 0 : 1, PlayerPrefs.GetInt("DefeatTimes"));
	}

	[Fact]
	public void EnemyWalksItsWaypointsFacingItsWayAndCostsALifeAtTheGoal()
	{
		var gm = Level();
		Host.Do("wait 7.1");
		var e = GameObject.FindGameObjectWithTag("Enemy").GetComponent<MoveEnemy>();
		// The health bar stays hidden while the enemy is unhurt.
		Assert.False(Active("HealthBar"));
		Host.Do("wait 3.1");
		// 3.1 s into the wave, the enemy is near x 14 and heading for waypoint 1.
		Assert.Equal((14, 1), ((int)Math.Round(e.transform.position.x), e.currentWaypoint));
		// Of the first eight children only index 2 is active: the frame that shows its current
		// heading.
		Assert.Equal(new[] { 2 }, Enumerable.Range(0, 8).Where(k => e.transform.GetChild(k).gameObject.activeSelf));
		var cam = Camera.main.transform;
		// A lost life shows 9 lives, moves the camera off (12, 12, 0) and vibrates once. Vibrate
		// is unset here, whereas the boss test sets it to 0 and sees no vibration.
		Assert.True(Until(() => gm.Health < 10));
		Assert.Equal(("9", 1), (Text("healthLabel"), Handheld.VibrateCount));
		Assert.NotEqual(new Vector3(12, 12, 0), cam.position);
		Host.Do("wait 0.3");
		// Back within 0.3 s. Assert.Equal goes through Equals, which compares each float exactly,
		// not through the tolerant == operator.
		Assert.Equal(new Vector3(12, 12, 0), cam.position);
	}

	[Fact]
	public void BossCostsThreeLivesAndSplitsInTwoWhenKilled()
	{
		var gm = Level(5, 1, "10000");
		// With Vibrate at 0, the three lives lost below leave VibrateCount at 0.
		PlayerPrefs.SetInt("Vibrate", 0);
		// The boss is the last prefab of the last wave.
		var boss = Spawner.waves.Last().enemyPrefab.Last();
		Assert.Equal("9Enemy", boss.name);
		Walk(boss, 3);
		Assert.True(Until(() => gm.Health < 10));
		// One boss reaching the goal costs three lives: 10 becomes 7.
		Assert.Equal((7, 0), (gm.Health, Handheld.VibrateCount));
		Tower();
		// With hp 1, the tower's first hit kills it.
		var killed = Walk(boss, 3, 0, 1);
		// !killed holds once the enemy is destroyed, because a destroyed Object converts to false.
		Assert.True(Until(() => !killed));
		var parts = GameObject.FindGameObjectsWithTag("Enemy").Where(g => g.name == "6Enemy(Clone)").ToArray();
		Assert.Equal(2, parts.Length);
		// Assert.Same checks that both halves hold the boss's very array, so they continue along
		// its route.
		Assert.All(parts, p => Assert.Same(killed.waypoints, p.GetComponent<MoveEnemy>().waypoints));
	}

	[Fact]
	public void DraggingAnIconBuildsOnAFreeSlotTheMoneyAllows()
	{
		var gm = Level();
		var drag = GameObject.Find("Gun_play1").GetComponent<DragHandeler>();
		// Beginning a drag shows the grid; ending it, here without a slot, hides the grid again.
		drag.OnBeginDrag(null);
		Assert.True(Active("GridMap"));
		drag.OnEndDrag(null);
		Assert.False(Active("GridMap"));
		var tower = Tower();
		// The tower stands at the slot's position, and its $100 cost leaves $400.
		Assert.Equal(("Tower1(Clone)", new Vector3(13, 13, 0), "$ 400"), (tower.name, tower.transform.position, Text("MONEYLabel")));
		var copy = GameObject.Find("towerUI1").transform.GetChild(0).GetComponent<ValueTower>();
		// The slot's first child shows the blue side and hides the red one.
		Assert.Equal((true, false), (copy.sideBlue.activeSelf, copy.sideRed.activeSelf));
		// A second drag onto the taken slot still answers empty but adds no tower, as the counts
		// below show.
		Tower();
		// At $99, under the $100 the first tower cost, the drag to towerUI2 builds nothing and
		// takes no money. towerUI1 keeps its 2 children, and only one TowerData exists.
		gm.MONEY = 99;
		Assert.Equal("", Host.Do("drag Gun_play1 towerUI2"));
		Assert.Equal((2, 0, 99), (GameObject.Find("towerUI1").transform.childCount, GameObject.Find("towerUI2").transform.childCount, gm.MONEY));
		Assert.Single(Object.FindObjectsOfType<TowerData>());
	}

	[Theory]
	[InlineData("1", 100)]
	[InlineData("7", 220)]
	[InlineData("a", 280)]
	public void BulletTowersTurnToTheirTargetAndTheirKillsPay(string gun, int cost)
	{
		var gm = Level(7, 1, gun + "0000");
		// 'a' names Gun_play10; any digit n names Gun_playn.
		var tower = Tower("Gun_play" + (gun == "a" ? "10" : gun)).GetComponent<ShootEnemies>();
		Assert.True(Until(() => gm.KillInLevel > 0));
		// The expected money, 540 − cost, is $500 minus the build cost plus the kill's +40. For
		// gun 7 that is 500 − 220 + 40 = 320.
		Assert.Equal((540 - cost, 70, "+40"), (gm.MONEY, gm.Score, Text("MONEYBonus(Clone)")));
		// The kill counts once in the total and in KillMystic, and not in KillGolem.
		Assert.Equal(new[] { 1, 1, 0 }, new[] { "CountAllEnemiesIsKilled", "KillMystic", "KillGolem" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.True(Active("EnemyDestroy(Clone)"));
		// Exactly one of the tower's stype1 frames is active: the one turned toward the target.
		Assert.Single(tower.stype1, f => f.activeSelf);
		// 1.1 s later, both the money popup and the explosion are gone.
		Host.Do("wait 1.1");
		Assert.False(Active("MONEYBonus(Clone)") || Active("EnemyDestroy(Clone)"));
	}

	[Theory]
	[InlineData(1, 1f, 8)]
	[InlineData(1, 1.5f, 12)]
	[InlineData(2, 1f, 11)]
	[InlineData(3, 1.6f, 22)]
	public void BulletDamageFollowsTheTowerLevelAndUpgrade(int level, float upgrade, int damage)
	{
		Level();
		// The upgrade pref scales bullet damage: level 1 does 8, so an upgrade of 1.5 gives 12.
		PlayerPrefs.SetFloat("Machine1Damage", upgrade);
		var data = Tower().GetComponent<TowerData>();
		// Each increaseLevel call raises the tower one level, starting from level 1.
		for (int l = 1; l < level; l++) data.increaseLevel();
		// Starting from waypoint 1 brings the enemy past the tower. Only its first hit is
		// measured.
		var e = Walk(Spawner.waves[0].enemyPrefab[0], 1, 1);
		Assert.True(Until(() => Bar(e).currentHealth < 100, 10));
		Assert.Equal(100 - damage, Bar(e).currentHealth);
		// One frame after the hit, the enemy's health bar is shown.
		Engine.Frame();
		Assert.True(e.transform.Find("HealthBar").gameObject.activeSelf);
	}

	// Shots fired as the towers fire them, each at a standing enemy: every one lands with its own level's upgraded
	// damage, however long it flies, wherever it lands and whichever lands first; a shell hits what is under it.
	[Fact]
	public void ShotsLandWithTheirOwnDamageHoweverTheyFly()
	{
		Level();
		foreach (var n in new[] { 1, 7, 10 }) PlayerPrefs.SetFloat("Machine" + n + "Damage", 1.5f);
		MoveEnemy Stand(float x, float y, float hp = 100)
		{
			// Stand keeps an enemy in place: beginMove is 1 but speed is 0, at the given point.
			var m = Walk(Spawner.waves[0].enemyPrefab[0], 1, 0, hp);
			(m.beginMove, m.speed, m.transform.position) = (1, 0, new Vector3(x, y, 0));
			return m;
		}
		void Fire(int tower, float x, float y, MoveEnemy at, float speed = 50)
		{
			var from = new Vector3(x, y, 0);
			// Each shot is the level-0 bullet of tower n's prefab, spawned at the firing point.
			var shot = Control.instance.towerPrefabs[tower - 1].GetComponent<TowerData>().levels[0].bullet.Spawn(from);
			// dynamic is used because the three bullet classes share the member names set next but
			// have no common type that declares them.
			dynamic b = tower == 7 ? shot.GetComponent<BulletParabol>() : tower == 10 ? shot.GetComponent<BulletArea>() : (Component)shot.GetComponent<BulletBehavior>();
			(b.startPosition, b.targetPosition, b.target, b.speed) = (from, at.transform.position, at.gameObject, speed);
		}
		// Each tower-1 shot takes 8 × 1.5 = 12, leaving 88.
		var (rounded, slow, first, second) = (Stand(0.4f, 16), Stand(13, 14), Stand(16, 12), Stand(11, 10));
		Fire(1, -3.4f, 16, rounded); // lands a float step off its target
		Fire(1, 10, 14, slow, 5); // flies 0.6 s
		Fire(1, 8, 12, first);
		Fire(1, 10, 10, second); // lands before the first
		// Each area shell takes 180 (120 × 1.5) from an enemy of 1000 health, leaving 820.
		var (area1, area2) = (Stand(0, -10, 1000), Stand(-8, -14, 1000));
		Fire(10, -10, -10, area1);
		Fire(10, -10, -14, area2);
		// The parabolic shot takes 75 (50 × 1.5) from the enemy under its landing point and
		// nothing from the one it passes over, leaving 25 and 100.
		var (left, under) = (Stand(11.2f, 30), Stand(13, 30));
		Fire(7, 9, 30, under); // passes over left, which it leaves before it lands
		// One second covers every flight; the slowest takes 0.6 s.
		Host.Do("wait 1");
		Assert.Equal(new[] { 88f, 88, 88, 88, 820, 820, 100, 25 },
			new[] { rounded, slow, first, second, area1, area2, left, under }.Select(m => Bar(m).currentHealth));
	}

	[Theory]
	[InlineData("Gun_play4", 10, 1.3f)]
	[InlineData("Gun_play6", 8, 0.8f)]
	public void AreaTowersHitEveryEnemyInRange(string icon, float damage, float speed)
	{
		// The "46000" loadout shows Gun_play4 and Gun_play6.
		Level(1, 1, "46000");
		PlayerPrefs.SetFloat("Machine4Damage", 1.5f);
		PlayerPrefs.SetFloat("Machine6Damage", 1.5f);
		Tower(icon);
		var prefab = Spawner.waves[0].enemyPrefab[0];
		var (a, b) = (Walk(prefab, 1, 2), Walk(prefab, 2, 1));
		// Both enemies are set to 1.3 so any slowing shows in speed: Gun_play4 leaves them at 1.3,
		// while Gun_play6 brings them to 0.8.
		a.speed = a.speedDefault = b.speed = b.speedDefault = 1.3f;
		Assert.True(Until(() => Bar(a).currentHealth < 100, 2));
		// Each enemy in range takes the same hit: 15 from Gun_play4 (10 × 1.5), or 12 from
		// Gun_play6 (8 × 1.5).
		Assert.Equal((100 - 1.5f * damage, 100 - 1.5f * damage), (Bar(a).currentHealth, Bar(b).currentHealth));
		Assert.Equal(a.speed, b.speed);
		Assert.Equal(speed, a.speed, 4);
	}

	[Fact]
	public void SlowTowerSlowsEnemiesInRangeByItsUpgrade()
	{
		Level(1, 1, "20000");
		PlayerPrefs.SetFloat("Machine2Damage", 1.5f);
		Tower("Gun_play2");
		var e = Walk(Spawner.waves[0].enemyPrefab[0], 1, 2);
		Host.Do("wait 0.6");
		// With the upgrade at 1.5, the slow is 0.75 below the enemy's default speed, checked to
		// four places after 0.6 s in range.
		Assert.Equal(e.speedDefault - 0.75f, e.speed, 4);
		// By waypoint 3 the enemy has left the range and walks at its default speed again.
		Assert.True(Until(() => e.currentWaypoint == 3, 5));
		Assert.Equal(e.speedDefault, e.speed);
	}

	[Fact]
	public void EnemiesLeavingTheSlowingAreaTowerWalkAtTheirSpeedAgain()
	{
		Level(1, 1, "60000");
		Tower("Gun_play6");
		var prefab = Spawner.waves[0].enemyPrefab[0];
		var (a, b) = (Walk(prefab, 1, 2), Walk(prefab, 2, 1));
		// Both enemies walk at 1, so any slowing shows as a speed under 1.
		a.speed = a.speedDefault = b.speed = b.speedDefault = 1;
		Assert.True(Until(() => b.speed < 1, 2));
		// After a is deactivated, b is first seen back at 1 and then slowed again while it is
		// still in range.
		a.gameObject.SetActive(false);
		Assert.True(Until(() => b.speed == 1, 1));
		Assert.True(Until(() => b.speed < 1, 1));
		// Once both are deactivated, each holds its full speed of 1 after 0.4 s.
		b.gameObject.SetActive(false);
		Host.Do("wait 0.4");
		Assert.Equal((1f, 1f), (a.speed, b.speed));
	}

	[Fact]
	public void ElectricTowerHitsTheEnemyNearestItsGoal()
	{
		Level(1, 1, "90000");
		var data = Tower("Gun_play9").GetComponent<TowerData>();
		var prefab = Spawner.waves[0].enemyPrefab[0];
		var (far, near) = (Walk(prefab, 1, 2), Walk(prefab, 2, 1));
		// The near enemy (route 2 from waypoint 1) takes the beam and an area hit, 12 + 6, leaving
		// 82. The far one takes only the area hit, leaving 94.
		Assert.True(Until(() => Bar(near).currentHealth < 94, 2));
		Host.Do("wait 0.1");
		Assert.Equal((94f, 82f), (Bar(far).currentHealth, Bar(near).currentHealth));
		// A level up with a shorter rate fires at that rate: a beam (12) and two area shots (6 × 1.4) in 0.3 s.
		data.levels[1].fireRate = 0.2f;
		data.increaseLevel();
		Host.Do("wait 0.3");
		// 82 − 12 − 2 × 8.4 = 53.2, checked to three places.
		Assert.Equal(53.2f, Bar(near).currentHealth, 3);
	}

	[Fact]
	public void SpeedPauseAndSettingsSetTheTimeScale()
	{
		Level();
		// Each click sets the time scale and swaps the button for its counterpart: x2 gives 2 and
		// shows x1, and pause gives 0 and shows play.
		foreach (var (click, scale, shown) in new[] { ("btn_x2", 2f, "btn_x1"), ("btn_x1", 1f, "btn_x2"), ("btn_pause", 0f, "btn_play"), ("btn_play", 1f, "btn_pause") })
		{
			Assert.Equal("", Host.Do("click " + click));
			Assert.Equal((scale, true), (Time.timeScale, Active(shown)));
		}
		Host.Do("click btn_Setting");
		// The settings panel opens at once but stops time only after a delay: the scale is still 1
		// on the click and 0 after 0.6 s.
		Assert.Equal((1f, true), (Time.timeScale, Active("panel_Setting")));
		Host.Do("wait 0.6");
		Assert.Equal(0f, Time.timeScale);
		// Back restores 1 and hides the panel at once.
		Host.Do("click btn_Back");
		Assert.Equal((1f, false), (Time.timeScale, Active("panel_Setting")));
		// Backing out before the delay ends keeps the scale at 1, so the pause does not take
		// effect after the panel is gone.
		Host.Do("click btn_Setting");
		Host.Do("click btn_Back");
		Host.Do("wait 0.6");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void InGameMenuPausesResumesReplaysAndExits()
	{
		var gm = Level();
		Host.Do("click btn_Menu");
		Host.Do("wait 0.6");
		Assert.Equal(0f, Time.timeScale);
		Host.Do("click btn_Resume");
		Assert.Equal((1f, false), (Time.timeScale, Active("panel_menu")));
		// The menu pauses after the same delay, and resuming before it ends leaves time running.
		Host.Do("click btn_Menu");
		Host.Do("click btn_Resume");
		Host.Do("wait 0.6");
		Assert.Equal(1f, Time.timeScale);
		Host.Do("click btn_Menu");
		Host.Do("wait 0.6");
		// Settings opened from the menu replace the menu panel.
		Host.Do("click btn_Setting");
		Assert.Equal((true, false), (Active("panel_Setting"), Active("panel_menu")));
		Host.Do("click btn_Back");
		Tower();
		Host.Do("click btn_Menu");
		Host.Do("wait 0.6");
		// Replay reloads Level1: money is back at $500 despite the tower built above, and the old
		// manager converts to false because it was destroyed with the scene.
		Host.Do("click btn_Replay");
		Host.Do("wait 0.1");
		Assert.Equal(("Level1", "$ 500", false), (SceneManager.GetActiveScene().name, Text("MONEYLabel"), (bool)gm));
		Host.Do("click btn_Menu");
		Host.Do("wait 0.6");
		// Exit leads to GameMenu within 2.1 s.
		Host.Do("click btn_Exit");
		Host.Do("wait 2.1");
		Assert.Equal("GameMenu", SceneManager.GetActiveScene().name);
	}

	[Theory]
	[InlineData(7)]
	[InlineData(0)]
	public void BombStrikeKillsEnemyAfterEnemyForGemsOrAnAd(int gems)
	{
		var gm = Level();
		// With 7 gems the strike spends them; with 0 it goes the ad way. Both cases end at 0 gems.
		PlayerPrefs.SetInt("Gems", gems);
		// 11.5 s in, three enemies are on the field.
		Host.Do("wait 11.5");
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
		Assert.Equal("", Host.Do("click ZeusBtn"));
		Host.Do("wait 1.5");
		// All three die within 1.5 s, adding 30 to the starting $500 and giving 30 points, and the
		// button can no longer be pressed.
		Assert.Equal((0, 0, 530, 30, false), (GameObject.FindGameObjectsWithTag("Enemy").Length, PlayerPrefs.GetInt("Gems"), gm.MONEY, gm.Score,
			GameObject.Find("ZeusBtn").GetComponent<Button>().interactable));
	}

	[Fact]
	public void WithNoTowerTheLivesRunOutAndTheDefeatShowsOnce()
	{
		var gm = Level();
		// With no tower the lives run out. 3 s later DefeatTimes is still 1, so the defeat is
		// counted once.
		Assert.True(Until(() => Active("panel_GameOver")));
		Host.Do("wait 3");
		Assert.Equal(("0", 1, true), (Text("healthLabel"), PlayerPrefs.GetInt("DefeatTimes"), gm.gameOver));
		// Finish returns to GameMenu within 2.1 s.
		Assert.Equal("", Host.Do("click btn_Finish"));
		Host.Do("wait 2.1");
		Assert.Equal("GameMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void WinningLevel1OnEasyGivesAStarCoinsAndOpensLevel2()
	{
		var gm = Level();
		Tower();
		Assert.True(Until(() => Active("panel_Victory")));
		// Victory pays 7 coins on easy, so Money becomes 500 + 7 = 507, with one star saved for
		// level index 0 and one pass.
		Assert.Equal(("SCORE : 260", "7", false), (Text("score"), Text("money"), Active("panel_GameOver")));
		Assert.Equal(new[] { 1, 1, 1, 1, 507 }, new[] { "StarLevel_0", "StarCount", "CountLevelPass", "WinEasy", "Money" }.Select(k => PlayerPrefs.GetInt(k)));
		Host.Do("wait 1");
		Assert.Equal("", Host.Do("click btn_Finish"));
		Host.Do("wait 2.1");
		// VictoryTimes is counted once back in the menu.
		Assert.Equal(("GameMenu", 1), (SceneManager.GetActiveScene().name, PlayerPrefs.GetInt("VictoryTimes")));
		Host.Do("click btn_Start");
		Host.Do("wait 1.5");
		// Level 2's button now answers with an empty string.
		Assert.Equal("", Host.Do("click btn_Level2"));
	}

	[Theory]
	[InlineData(1, 0, 3, 1, 1, 20, 4)]
	[InlineData(2, 1, 3, 2, 2, 25, 4)]
	[InlineData(3, 3, 3, 3, 3, 36, 4)]
	[InlineData(3, 1, 7, 3, 3, 36, 7)]
	public void VictoryKeepsTheBestStarsAndPaysCoinsByGrade(int grade, int stars, int passed, int best, int count, int coins, int open)
	{
		// Level 4 is index 3, so its stars sit in StarLevel_3. The prefs set here are the record
		// from before this win.
		var gm = Level(4, grade);
		PlayerPrefs.SetInt("StarLevel_3", stars);
		PlayerPrefs.SetInt("StarCount", stars);
		PlayerPrefs.SetInt("CountLevelPass", passed);
		Host.Do("wait 7.2");
		// The clock runs out within 0.1 s with the kill target met, so the level is won.
		Object.FindObjectOfType<SpawnEnemyInTime>().timeUp = 0.1f;
		(gm.KillInLevel, gm.Score) = (gm.MaxWave, 720);
		Host.Do("wait 0.2");
		// Here the stars earned equal the grade. The best is kept, and StarCount grows only by the
		// gain: grade 2 over 1 star gives 2 and 2, grade 3 over 3 leaves 3 and 3. CountLevelPass
		// goes from 3 to 4 but stays at 7, and coins are 20, 25 or 36 by grade.
		Assert.Equal(new[] { best, count, open, 500 + coins }, new[] { "StarLevel_3", "StarCount", "CountLevelPass", "Money" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal(coins + "", Text("money"));
	}

	[Fact]
	public void BuildOptionsShowOrGreyByMoney()
	{
		var gm = Level(1, 1, "1a000");
		// Six digits, 1 for shown: tower1, tower1_off, tower2, tower2_off, then the tower child of
		// Gun_play1 and of Gun_play10.
		string Shown() => string.Concat(new[] { "tower1", "tower1_off", "tower2", "tower2_off" }.Select(n => Active(n) ? "1" : "0"))
			+ string.Concat(new[] { "Gun_play1", "Gun_play10" }.Select(n => GameObject.Find(n).transform.Find("tower").gameObject.activeSelf ? "1" : "0"));
		// At $99, below the $100 the first tower costs, tower1 gives way to tower1_off, and both
		// icons hide their tower child.
		Assert.Equal("101011", Shown());
		foreach (var (money, shown) in new[] { (299, "100111"), (150, "010110"), (99, "010100") })
		{
			gm.MONEY = money;
			// One frame lets the scene react to the new money before the check.
			Engine.Frame();
			Assert.Equal(shown, Shown());
		}
	}

	[Theory]
	[InlineData(1920, 1080, 5f)]
	[InlineData(2340, 1080, 4.14f)]
	[InlineData(2224, 1080, 4.17f)]
	[InlineData(1280, 800, 5.58f)]
	[InlineData(1024, 768, 6.74f)]
	[InlineData(1080, 1920, 5f)]
	public void CameraSizeFollowsTheScreenAspect(int width, int height, float size)
	{
		Host.Start();
		PlayerPrefs.SetInt("Grade", 1);
		(Screen.width, Screen.height) = (width, height);
		SceneManager.LoadScene("Level1");
		Engine.Run(0.04f);
		// Compared exactly: 2340 × 1080, wider than 16:9, shrinks the size to 4.14; 1024 × 768,
		// narrower, enlarges it to 6.74; and 1080 × 1920 keeps 5.
		Assert.Equal(size, Camera.main.orthographicSize);
	}
}
