// The parts that scenes place (health bar, money text, effects, cannon shell, grid snap, gradient text,
// scene transition, DataManager counters), each built directly on a reset engine as a scene load would.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PartsTests
{
	// An inactive object: the test adds its components and inspector values, then activates it.
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	[Fact]
	public void HealthBarWidthFollowsHealth()
	{
		Engine.Reset();
		var go = Obj("HealthBar");
		go.transform.localScale = new Vector3(2, 1, 1);
		var bar = go.AddComponent<HealthBar>();
		bar.currentHealth = 25;
		go.SetActive(true);
		Engine.Frame();
		// The x scale is 2 × 25/100 = 0.5, taking the starting x scale as full width. At full
		// health it returns to 2, while y and z never change.
		Assert.Equal(new Vector3(0.5f, 1, 1), go.transform.localScale);
		bar.currentHealth = 100;
		Engine.Frame();
		Assert.Equal(new Vector3(2, 1, 1), go.transform.localScale);
	}

	[Fact]
	public void MoneyTextRisesAndIsGoneAfterPoint3Seconds()
	{
		Engine.Reset();
		var go = Obj("MONEYBonus", 10, 10);
		go.AddComponent<MONEYBonus>();
		go.SetActive(true);
		Engine.Run(0.2f);
		Assert.True(go);
		// After 0.2 seconds the text has risen 0.6 to 0.8 units straight up. By 0.32 seconds it is
		// destroyed.
		Assert.InRange(go.transform.position.y, 10.6f, 10.8f);
		Assert.Equal(10, go.transform.position.x);
		Engine.Run(0.12f);
		Assert.False(go);
	}

	[Fact]
	public void FinishedEffectRemovesItsObject()
	{
		Engine.Reset();
		var go = Obj("Explosion");
		go.AddComponent<ParticleSystem>().loop = false;
		go.AddComponent<DesTroyParticle>();
		go.SetActive(true);
		// With looping off, the object still exists at 0.9 seconds and is gone by 1.1.
		Engine.Run(0.9f);
		Assert.True(go);
		Engine.Run(0.2f);
		Assert.False(go);
	}

	static HealthBar Enemy(string tag, float x)
	{
		var e = new GameObject("Enemy") { tag = tag };
		e.transform.position = new Vector3(x, 10, 0);
		var bar = new GameObject("HealthBar");
		bar.transform.SetParent(e.transform, false);
		return bar.AddComponent<HealthBar>();
	}

	[Fact]
	public void CannonShellEndsItsArcAndDamagesNonflyEnemiesInRange()
	{
		Engine.Reset();
		// The near and flying enemies sit 1 unit right of the shell's start, and far sits 3 units
		// right. Only the nonfly tag is a ground target.
		HealthBar near = Enemy("nonfly", 11), far = Enemy("nonfly", 13), flying = Enemy("Enemy", 11);
		var shell = Obj("Shell", 10, 10);
		shell.AddComponent<SpriteRenderer>();
		var c = shell.AddComponent<cannon>();
		c.damage = 30;
		c.range = 1;
		c.startPosition = c.targetPosition = new Vector3(10, 10, 0);
		shell.SetActive(true);
		Engine.Run(0.3f);
		Assert.True(shell.transform.position.y > 10.8f, "the shell rises on its arc");
		// At 0.5 seconds the shell still exists and has dealt no damage. The hit comes by 0.7
		// seconds, when it is gone.
		Engine.Run(0.2f);
		Assert.True(shell);
		Assert.Equal(100, near.currentHealth);
		Engine.Run(0.2f);
		Assert.False(shell);
		// It lands 0.8 past the target's x, back at the start's height: only the near ground enemy is hit.
		Assert.Equal(new[] { 70f, 100f, 100f }, new[] { near.currentHealth, far.currentHealth, flying.currentHealth });
	}

	[Fact]
	public void EditorGridSnapsXAndYToTheCellAndKeepsZ()
	{
		Engine.Reset();
		var go = Obj("Tile", 2.6f, -1.2f, 5);
		go.AddComponent<EditorGrid>().cell_size = 0.5f;
		go.SetActive(true);
		Engine.Frame();
		// 2.6/0.5 = 5.2 rounds to 5 cells, giving 2.5, and −1.2/0.5 = −2.4 rounds to −2 cells,
		// giving −1.
		Assert.Equal(new Vector3(2.5f, -1, 5), go.transform.position);
	}

	[Fact]
	public void GradientTextColoursTopAndBottomByAngle()
	{
		Engine.Reset();
		var go = new GameObject("Title", typeof(RectTransform));
		go.SetActive(false);
		((RectTransform)go.transform).sizeDelta = new Vector2(200, 50);
		var text = go.AddComponent<Text>();
		var gradient = go.AddComponent<UITextGradient>();
		gradient.m_color1 = Color.red;
		gradient.m_color2 = Color.blue;
		go.AddComponent<SetDirty>().m_graphic = text;
		go.SetActive(true);
		foreach (var (angle, top, bottom) in new[] { (0f, Color.red, Color.blue), (180f, Color.blue, Color.red) })
		{
			gradient.m_angle = angle;
			Engine.Frame();
			// The text mesh is a single quad. A vertex above the rect's bottom edge counts as top.
			Assert.Equal(4, text.vertices.Count);
			float yMin = text.rectTransform.rect.yMin;
			foreach (var v in text.vertices)
				Assert.True(v.color == (v.position.y > yMin ? top : bottom), $"angle {angle}: {v.color} at {v.position}");
		}
	}

	[Fact]
	public void SecondSceneTransitionDestroysItselfAndTheFirstOutlivesSceneLoads()
	{
		Engine.Reset();
		var objects = new List<NextSceneAnimation>();
		for (int i = 0; i < 2; i++)
		{
			var go = Obj("NextSceneAnimation");
			objects.Add(go.AddComponent<NextSceneAnimation>());
			go.SetActive(true);
		}
		Assert.True(objects[0]);
		// The second copy destroys itself on activation, which leaves the first as Instance.
		Assert.False(objects[1]);
		Assert.Same(objects[0], NextSceneAnimation.Instance);
		SceneManager.LoadScene("GameMenu");
		Engine.Frame();
		Assert.True(objects[0]);
	}

	[Fact]
	public void DataManagerCountersSaveAndRaiseTheirEvents()
	{
		Engine.Reset();
		PlayerPrefs.SetInt("TutNum", 4);
		var go = Obj("DataManager");
		var dm = go.AddComponent<DataManager>();
		go.SetActive(true);
		Assert.Same(dm, DataManager.Instance);
		var tut = new List<int>();
		var ads = new List<int>();
		Action<int> t = tut.Add, a = ads.Add;
		DataManager.CheckTutorialUpdated += t;
		DataManager.CheckAdsUpdated += a;
		// The events are static and outlive this object, so the handlers are removed in finally
		// even if a call throws.
		try
		{
			dm.AddCheckTutorial(2);
			dm.RemoveCheckTutorial(1);
			dm.AddCheckAds(3);
			dm.RemoveCheckAds(1);
			dm.AddFreeAdNumber(1);
			dm.RemoveFreeAdNumber(2);
		}
		finally
		{
			DataManager.CheckTutorialUpdated -= t;
			DataManager.CheckAdsUpdated -= a;
		}
		// TutNum goes 4 + 2 = 6, then − 1 = 5. The ads count goes 0 + 3 = 3, then − 1 = 2.
		Assert.Equal(new[] { 6, 5 }, tut);
		// Free-ad changes share CheckAdsUpdated; the free-ad count starts at 10.
		Assert.Equal(new[] { 3, 2, 11, 9 }, ads);
		Assert.Equal((5, 2, 9), (PlayerPrefs.GetInt("TutNum"), PlayerPrefs.GetInt("AdsNum"), PlayerPrefs.GetInt("AdsNumCount")));
	}
}
