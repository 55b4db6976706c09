// The battle scenes (Level1..Level20), built as their scene files would be: GameManager, SoundManager, the camera,
// five waypoint routes and eight tower slots on the map, the build panel with the loadout's icons, Control with
// the ten tower prefabs, the spawner and its waves of the nine enemy prefabs, the HUD, the in-game menu, settings,
// defeat and victory panels and the bomb strike. Levels 4, 9, 13 and 20 are timed (SpawnEnemyInTime). DataManager,
// AdManagerUnity and NextSceneCanvas are kept from GameMenu. Towers (all ShootEnemies but noted): 1, 3, 5, 8 fire
// BulletBehavior bullets, 7 (Tower7_Canon) BulletParabol shells, 10 BulletArea rockets; 2 slows (SlowEnemies); 4 and 6
// hit all in range (AroundShotEnemies, AroundNSlowEnemies); 9 does both AroundShotEnemies1 and ElecGunShot.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	// The routes as x, y pairs; the slots' x, y (whole numbers: EditorGrid snaps them to cells of 1).
	static readonly int[][] routes = {
		new[] { 8, 16, 14, 16, 14, 12, 10, 12, 10, 8, 16, 8 }, new[] { 8, 14, 12, 14, 12, 10, 16, 10 },
		new[] { 12, 16, 12, 8 }, new[] { 16, 15, 9, 15, 9, 8 }, new[] { 8, 14, 12, 14, 12, 8 } };
	static readonly int[] slots = { 13, 13, 11, 13, 15, 13, 11, 11, 13, 11, 15, 11, 11, 9, 13, 9 };
	// Per tower type 1..10: the first level's cost, the seconds between shots, the bullets' damage by level.
	static readonly int[] towerCost = { 100, 120, 150, 160, 200, 180, 220, 170, 250, 280 };
	static readonly float[] fireRate = { 0.3f, 0.5f, 0.5f, 1, 1, 1, 1.2f, 0.4f, 1, 1.5f };
	static readonly int[][] bulletDamage = { new[] { 8, 11, 14 }, null, new[] { 24, 35, 45 }, null, new[] { 60, 84, 90 }, null,
		new[] { 50, 65, 80 }, new[] { 20, 27, 35 }, new[] { 12, 12, 12 }, new[] { 120, 150, 180 } };

	static void BuildLevel(int n)
	{
		bool timed = n == 4 || n == 9 || n == 13 || n == 20;
		var sm = Sounds(Add<SoundManager>("SoundManager"));
		sm.enemySound = Enumerable.Range(1, 9).Select(t => new Sound { dieSound = new[] { new AudioClip("die" + t) } }).ToArray();
		var gm = Sounds(Add<GameManagerBehavior>("GameManager"));
		gm.scenesValue = n;
		gm.levels = new GameManagerBehavior.Level { MONEYLevel = new[] { 500, 400, 300 }, HeathLevel = new[] { 10, 7, 5 } };
		var cam = Obj("Main Camera", null, true, 12, 12);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographic = true;
		cam.AddComponent<AspectCam>();
		cam.AddComponent<CameraShake>();
		var pre = Obj("Prefabs", null, false);
		var map = Obj("Map");
		var ui = Obj("Canvas");
		GameObject Effect(string name)
		{
			var p = Add<ParticleSystem>(name, pre);
			p.loop = false;
			p.gameObject.AddComponent<DesTroyParticle>();
			return p.gameObject;
		}

		// The enemies 1Enemy..9Enemy: eight facing sprites, the health bar; 9Enemy splits into two 6Enemy.
		GameObject boom = Effect("EnemyDestroy"), zap = Effect("ZeusEffect"), hit = Effect("BulletDestroy");
		var enemies = new GameObject[9];
		for (int t = 1; t <= 9; t++)
		{
			var e = enemies[t - 1] = Obj(t + "Enemy", pre);
			e.tag = "Enemy";
			for (int k = 1; k <= 8; k++) Obj("stype" + k, e, k == 1);
			var hb = Add<HealthBar>("HealthBar", e);
			hb.maxHealth = hb.currentHealth = t == 9 ? 200 : 5 + 10 * t;
			Obj("HealthBarBackground", e);
			var m = e.AddComponent<MoveEnemy>();
			m.speed = m.speedDefault = t == 9 ? 1 : 2.1f - 0.1f * t;
			(m.value, m.scoreBonus, m.indexSound) = (5 + 5 * t, 10 * t, t - 1);
			(m.Prefab_EnemyDestroy, m.ZeusEffect) = (boom, zap);
			m.MONEYBonus = Txt("MONEYBonus", pre, "+" + m.value).gameObject;
			m.MONEYBonus.AddComponent<MONEYBonus>();
			e.AddComponent<AudioSource>().clip = new AudioClip("goal");
			e.AddComponent<Collider2D>().radius = 0.3f;
			e.AddComponent<EnemyDestructionDelegate>();
			if (t == 9) e.AddComponent<OnDesTroyOtoBoom>().enemy = enemies[5];
		}

		// The towers: a range (layer 2, so drags see only slots) and three levels, each with its visualization.
		var towers = new GameObject[10];
		for (int t = 1; t <= 10; t++)
		{
			var tw = towers[t - 1] = Obj(t == 7 ? "Tower7_Canon" : "Tower" + t, pre);
			tw.layer = 2;
			tw.AddComponent<Collider2D>().radius = 2.5f;
			var td = tw.AddComponent<TowerData>();
			td.levels = new List<MonsterLevel>();
			bool shoots = bulletDamage[t - 1] != null && t != 9;
			var frames = new GameObject[3][];
			for (int l = 1; l <= 3; l++)
			{
				var vis = Obj("Level" + l, tw);
				GameObject bullet = null;
				if (bulletDamage[t - 1] != null)
				{
					bullet = Obj(t == 9 ? "BulletElectric" : t == 7 ? "Bullet7Canon_level" + l : t == 1 && l == 1 ? "Bullet1_Level1" : $"Bullet{t}_level{l}", pre);
					bullet.layer = 2;
					int damage = bulletDamage[t - 1][l - 1];
					if (t == 9) bullet.AddComponent<BulletElectric>().damage = damage;
					else if (t == 7) { var p = bullet.AddComponent<BulletParabol>(); (p.damage, p.Prefab_EF) = (damage, hit); }
					else if (t == 10) { var a = bullet.AddComponent<BulletArea>(); (a.damage, a.speed) = (damage, 50); }
					else
					{
						var b = bullet.AddComponent<BulletBehavior>();
						(b.damage, b.speed, b.Prefab_BulletDestroy) = (damage, 50, hit);
						bullet.AddComponent<SpriteRenderer>();
					}
					if (t == 7 || t == 10) bullet.AddComponent<Collider2D>().radius = 1;
				}
				if (shoots) frames[l - 1] = Enumerable.Range(1, 24).Select(k => Obj($"stype{l}_{k}", vis, false)).ToArray();
				td.levels.Add(new MonsterLevel { cost = towerCost[t - 1], visualization = vis, bullet = bullet, fireRate = fireRate[t - 1],
					SlowSpeed = t == 2 || t == 6 ? 0.5f : 0, isMachineType = t, levelCurrent = l - 1 });
			}
			if (shoots)
			{
				var s = Sounds(tw.AddComponent<ShootEnemies>());
				(s.stype1, s.stype2, s.stype3) = (frames[0], frames[1], frames[2]);
				continue;
			}
			Add<ParticleSystem>("Particle", tw);
			if (t == 2) tw.AddComponent<SlowEnemies>();
			if (t == 4) tw.AddComponent<AroundShotEnemies>().damage = 10;
			if (t == 6) tw.AddComponent<AroundNSlowEnemies>().damage = 8;
			if (t != 9) continue;
			tw.AddComponent<AroundShotEnemies1>().damage = 6;
			tw.AddComponent<ElecGunShot>();
			tw.AddComponent<AudioSource>().clip = new AudioClip("zap");
		}

		// Dialogs first, so that while one is open its buttons are the ones a click finds.
		var grid = gm.GridMap = Obj("GridMap", map, false);
		var set = Settings(ui);
		set.GridMap = grid;
		var menu = Add<Menu_Ingame>("panel_menu", ui, false);
		(menu.panel_menu, menu.panel_Setting, menu.panel_Dialog) = (menu.gameObject, set.gameObject, Obj("panel_Dialog", menu.gameObject));
		Fill(menu, menu.panel_Dialog);
		var over = Add<GameOver>("panel_GameOver", ui, false);
		var win = Add<Victory>("panel_Victory", ui, false);
		gm.panel_GameOver = over.panel_GameOver = win.panel_Defeat = over.gameObject;
		over.panel_victory = win.panel_Victory = win.gameObject;
		(over.panel_Image, over.LoseAnimator) = (Txt("panel_Image", over.gameObject, "DEFEAT").gameObject, Add<Animator>("LoseAnimator", over.gameObject));
		(win.panel_Image, win.WinAnimator) = (Txt("panel_Image", win.gameObject, "VICTORY").gameObject, Add<Animator>("WinAnimator", win.gameObject));
		Fill(over, over.gameObject);
		Fill(win, win.gameObject);

		// The HUD and the spawner, whose waves' labels are the GameManager's.
		foreach (var f in new[] { "MONEYLabel", "healthLabel", "scoreIngame", "Level_Infor", "waveLabel", "waveMax" }) Set(gm, f, Txt(f, ui));
		gm.finalwave = Txt("FinalWave", ui);
		if (timed) gm.KilledText = Txt("KilledText", ui);
		dynamic sp = timed ? Add<SpawnEnemyInTime>("SpawnEnemyInTime") : Add<SpawnEnemy>("SpawnEnemy");
		sp.FinalWave = gm.finalwave;
		sp.CurrentWave = gm.waveLabel;
		sp.LengthWave = gm.waveMax;
		sp.timeBetween2Turn = Txt("timeBetween2Turn", ui, "", false);
		sp.panel_Victory = win.gameObject;
		if (timed) (sp.timeCount, sp.timeUp) = (Txt("timeCount", ui, "", false), 120f);
		for (int r = 0; r < 5; r++)
			Set((object)sp, "waypoints" + (r > 0 ? r + 1 + "" : ""), Enumerable.Range(0, routes[r].Length / 2)
				.Select(i => Obj($"waypoint{r + 1}_{i + 1}", map, true, routes[r][2 * i], routes[r][2 * i + 1])).ToArray());
		// A wave's slots: enemy type, seconds between spawns, how many, route (numberWave).
		var waves = new List<Wave>();
		int count = timed ? 6 : 3 + (n - 1) / 4;
		for (int w = 0; w < count; w++)
		{
			var s = new List<(int type, float every, int max, int route)>();
			if (timed) s.AddRange(new[] { (1 + w % 3, 0.6f, 15, 7), (2 + w % 3, 0.8f, 15, 5) });
			else s.Add((1 + (n - 1 + w) % 8, 2, 3 + w, n == 1 ? 1 : 1 + (n + w) % 7));
			if (!timed && n > 1 && w > 0) s.Add((1 + (n + w) % 8, 3, 2 + w, 1 + (n + w + 3) % 7));
			if (!timed && n >= 5 && w == count - 1) s.Add((9, 4, 1, 1 + n % 7));
			waves.Add(new Wave { enemyPrefab = s.Select(x => enemies[x.type - 1]).ToArray(), spawnInterval = s.Select(x => x.every).ToArray(),
				maxEnemies = s.Select(x => x.max).ToArray(), numberWave = s.Select(x => x.route).ToArray() });
		}
		sp.waves = waves.ToArray();
		(sp.lastSpawnTime, sp.timeInterval, sp.spawnInterval, sp.enemiesSpawned) = (new float[3], new float[3], new float[3], new int[3]);

		// Building: Control with the slots and tower prefabs, its choose panel, the build icons.
		var ctl = Add<Control>("Control");
		var choose = Add<Choose_tower>("panel_control", ui);
		ctl.panel_control = choose.gameObject;
		foreach (var f in new[] { "tower1", "tower1_off", "tower2", "tower2_off" }) Set(choose, f, Obj(f, choose.gameObject));
		ctl.towerUI = new GameObject[slots.Length / 2];
		for (int i = 0; i < ctl.towerUI.Length; i++)
		{
			var slot = ctl.towerUI[i] = Obj("towerUI" + (i + 1), map, true, slots[2 * i], slots[2 * i + 1]);
			slot.AddComponent<Slot>().value = slot.AddComponent<PlaceTower>().index = i;
			slot.AddComponent<Collider2D>().radius = 0.5f;
			slot.AddComponent<EditorGrid>();
		}
		ctl.towerPrefabs = towers;
		var play = Add<Control_PlayGame>("Control_PlayGame", ui);
		var panelGun = Obj("panel_Gun", ui);
		play.Gun_play = new GameObject[10];
		for (int t = 1; t <= 10; t++)
		{
			var item = Add<ValueTower>("ValueTower" + t, pre);
			(item.valueTower, item.sideBlue, item.sideRed) = (t, Obj("sideBlue", item.gameObject, false), Obj("sideRed", item.gameObject, false));
			var icon = Add<DragHandeler>("Gun_play" + t, panelGun, false);
			(icon.prefabItem, icon.panel_Gun, icon.GridMap) = (item.gameObject, panelGun, grid);
			var up = icon.gameObject.AddComponent<UpdateGun>();
			(up.tower, up.valueGun) = (Obj("tower", icon.gameObject), towerCost[t - 1]);
			play.Gun_play[t - 1] = icon.gameObject;
		}
		(play.btn_x2, play.btn_x1, play.btn_pause) = (Btn("btn_x2", ui), Btn("btn_x1", ui, null, false), Btn("btn_pause", ui));
		(play.btn_play, play.btn_Setting, play.panel_Setting) = (Btn("btn_play", ui, null, false), Btn("btn_Setting", ui), set.gameObject);
		Btn("btn_Menu", ui, () => menu.gameObject.SetActive(true));

		// The bomb strike: its button shows when gems or a rewarded ad can pay.
		var zw = Add<ZeusWeapon>("ZeusBtn_OrDropBombBtn", ui, false);
		zw.ZeusBtn = Btn("ZeusBtn", zw.gameObject, zw.ZeusWeaponClicked);
		zw.ZeusBtn.gameObject.AddComponent<Animator>();
		(zw.Gems, zw.Free) = (Obj("Gems", zw.ZeusBtn.gameObject, false), Obj("Free", zw.ZeusBtn.gameObject, false));
		var sa = Add<SupportAnimation>("SupportAnimation", ui);
		sa.gameObject.AddComponent<Animator>();
		sa.ZeusBtn_OrDropBombBtn = zw.gameObject;
	}
}
