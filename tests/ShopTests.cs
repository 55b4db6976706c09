// The shop scene (Upgrade), reached from the menu as a player would: pages, tower upgrades, free
// gems, gem packs and back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Towers and Keys are parallel arrays. Index t names the tower's controller fields and its
	/// saved level key, and t + 1 is its Machine&lt;N&gt; number.
	/// </summary>
	static readonly string[] Towers = { "Machine", "Ice", "Laser", "Voltage", "Reaper", "Toxic", "Canon", "Tober", "Tesla", "Mission" };
	static readonly string[] Keys = { "StarMachineTower", "StarIce", "StarLase", "StarVoltage", "StarReaper", "StarToxic", "StarCanon", "StarTobber", "StarTesla", "StarMission" };
	/// <summary>
	/// Supplies tower indexes 0 to 9 as theory rows.
	/// </summary>
	public static IEnumerable<object[]> Ten => Enumerable.Range(0, 10).Select(i => new object[] { i });

	// A first start, then the player's gems and tower levels, then the walk from the map into the shop.
	static SceneShopController Shop(int gems = 0, float level = 0)
	{
		// Gems and tower levels are written after the first start, so the shop reads them on
		// entry. The walk fails unless btn_Upgrade is accepted and Upgrade is active 2.5 seconds
		// later.
		Host.Start();
		PlayerPrefs.SetInt("Gems", gems);
		foreach (var k in Keys) PlayerPrefs.SetFloat(k, level);
		Host.Do("click btn_Start");
		Host.Do("wait 1.5");
		Assert.Equal("", Host.Do("click btn_Upgrade"));
		Host.Do("wait 2.5");
		Assert.Equal("Upgrade", SceneManager.GetActiveScene().name);
		return UnityEngine.Object.FindObjectOfType<SceneShopController>();
	}

	/// <summary>
	/// Reads a public controller field by name, so each check can reach a tower's arrays from the
	/// tower name alone.
	/// </summary>
	static T Field<T>(SceneShopController shop, string name) => (T)typeof(SceneShopController).GetField(name).GetValue(shop);

	[Fact]
	public void PagesShowOneWithItsLabelHighlighted()
	{
		var shop = Shop();
		// Only the shown page is active. Its label is white, or green for the shop page, and the
		// other labels are grey.
		void Page(int shown, Color label)
		{
			for (int i = 0; i < 3; i++)
			{
				Assert.Equal(i == shown, shop.pagesUpgrade[i].activeSelf);
				Assert.Equal(i == shown ? label : Color.grey, shop.textButtonChoose[i].color);
			}
		}
		Page(0, Color.white);
		Host.Do("click ClickArchive");
		Page(1, Color.white);
		Host.Do("click ClickShop");
		Page(2, Color.green);
		Host.Do("click ClickTower");
		Page(0, Color.white);
	}

	[Fact]
	public void UpgradingTheIceTowerSpendsGemsAndRaisesItsDamage()
	{
		Shop(150);
		Assert.Contains("coinPaysIceTower: 100", Host.Show());
		Assert.Equal("", Host.Do("click ClickButtonUpgradeIceTower"));
		// The level-0 ice upgrade costs 100, so 150 gems leave 50. StarIce becomes 1, and ice,
		// tower 2, raises Machine2Damage to 1.25.
		Assert.Equal(1f, PlayerPrefs.GetFloat("StarIce"));
		Assert.Equal(1.25f, PlayerPrefs.GetFloat("Machine2Damage"));
		Assert.Equal(50, PlayerPrefs.GetInt("Gems"));
		var show = Host.Show();
		// At level 1 the first star is hidden, the second is still shown, and the next price is
		// 200.
		Assert.DoesNotContain("starIceTower1:", show);
		Assert.Contains("starIceTower2: *", show);
		Assert.Contains("coinPaysIceTower: 200", show);
		Assert.Contains("yourgems: 50", show);
	}

	// Each tower's own upgrade: (level+1)·100 gems, its Machine<N> stats by level, its stars, then "full" at 5.
	[Theory, MemberData(nameof(Ten))]
	public void FiveUpgradesFollowThePriceAndTheStatTable(int t)
	{
		var shop = Shop(1500);
		// Mission's upgrade button sits on the Archive page.
		if (t == 9) Host.Do("click ClickArchive");
		// The Tober tower's click target is spelled Tobber.
		string n = Towers[t] + "Tower", click = "click ClickButtonUpgrade" + n.Replace("Tober", "Tobber");
		var stars = Field<GameObject[]>(shop, "star" + n);
		var price = Field<UnityEngine.UI.Text>(shop, "coinPays" + n);
		// Both tables are indexed by level. Their level-0 entries are the first-launch 1s.
		float[] damage = { 1, 1.25f, 1.25f, 1.5f, 1.5f, 1.6f }, rate = { 1, 1, 0.75f, 0.75f, 0.5f, 0.5f };
		int gems = 1500;
		// Prices of 100 to 500 sum to 1500, so the starting gems end at exactly 0.
		for (int level = 1; level <= 5; level++)
		{
			Assert.Equal((level * 100).ToString(), price.text);
			Assert.Equal("", Host.Do(click));
			gems -= level * 100;
			Assert.Equal(level, PlayerPrefs.GetFloat(Keys[t]));
			Assert.Equal(gems, PlayerPrefs.GetInt("Gems"));
			Assert.Equal(damage[level], PlayerPrefs.GetFloat("Machine" + (t + 1) + "Damage"));
			Assert.Equal(rate[level], PlayerPrefs.GetFloat("Machine" + (t + 1) + "Rate"));
			// Stars below the current level are hidden.
			for (int i = 0; i < 5; i++) Assert.Equal(i >= level, stars[i].activeSelf);
		}
		Assert.True(Field<GameObject>(shop, "full" + n).activeSelf);
		// At level 5 the upgrade button is gone, so a sixth click is refused.
		Assert.StartsWith("no active button", Host.Do(click));
	}

	// Saved levels on entry: stars hidden up to the level, the next price and upgrade, or "full" at 5.
	[Theory, InlineData(2), InlineData(5)]
	public void TheShopOpensAtTheSavedLevels(int level)
	{
		var shop = Shop(0, level);
		for (int t = 0; t < 10; t++)
		{
			string n = Towers[t] + "Tower";
			var stars = Field<GameObject[]>(shop, "star" + n);
			var upgrades = Field<GameObject[]>(shop, "upgrade" + n);
			for (int i = 0; i < 5; i++)
			{
				Assert.Equal(i >= level, stars[i].activeSelf);
				Assert.Equal(i == level, upgrades[i].activeSelf);
			}
			Assert.Equal(level == 5, Field<GameObject>(shop, "full" + n).activeSelf);
			// The next price is (level + 1)·100, which gives 300 at level 2.
			if (level < 5) Assert.Equal("300", Field<UnityEngine.UI.Text>(shop, "coinPays" + n).text);
		}
	}

	[Fact]
	public void TooFewGemsChangeNothingAndSoundDisabled()
	{
		// 99 gems is one short of the 100 price. Nothing changes, and the click sound becomes the
		// disabled clip.
		Shop(99);
		Host.Do("click ClickButtonUpgradeIceTower");
		Assert.Equal(0f, PlayerPrefs.GetFloat("StarIce"));
		Assert.Equal(99, PlayerPrefs.GetInt("Gems"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("Machine2Damage"));
		Assert.Contains("starIceTower1: *", Host.Show());
		Assert.Contains("coinPaysIceTower: 100", Host.Show());
		Assert.Same(SoundManager.instance.DisableBtnClick, SoundManager.instance.ButtonClick.clip);
	}

	[Fact]
	public void FreeGemsNeedAReadyAdAndAFinishedOnePaysFive()
	{
		// Entered straight into Upgrade without the menu, the free-gem button isn't interactable.
		// After the normal walk from the menu it is.
		Host.Start("Upgrade");
		Host.Do("click ClickShop");
		Assert.Equal("FreeGemBtn1 is not interactable", Host.Do("click FreeGemBtn1"));
		Shop(0);
		Host.Do("click ClickShop");
		Assert.Equal("", Host.Do("click FreeGemBtn1"));
		// A tenth of a second lets the ad finish. Each finished ad pays 5 gems and sets
		// isWatchVideoAds back to 0.
		Host.Do("wait 0.1");
		Assert.Equal(5, PlayerPrefs.GetInt("Gems"));
		Assert.Equal("", Host.Do("click FreeGemsBtn3"));
		Host.Do("wait 0.1");
		Assert.Equal(10, PlayerPrefs.GetInt("Gems"));
		Assert.Equal(0, SceneShopController.isWatchVideoAds);
		Assert.Contains("yourgems: 10", Host.Show());
	}

	[Fact]
	public void GemPackIsRefusedByTheStoreAndRestoreIsNotSupported()
	{
		Shop(7);
		Host.Do("click ClickShop");
		// Console output is captured to read the store's messages and restored in finally.
		var (was, log) = (Console.Out, new StringWriter());
		Console.SetOut(log);
		try
		{
			Assert.Equal("", Host.Do("click IAP_Gems1"));
			Purchaser.Instance.RestorePurchases();
		}
		finally { Console.SetOut(was); }
		Assert.Equal(7, PlayerPrefs.GetInt("Gems"));
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'rising_50gems.'", log.ToString());
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform.", log.ToString());
	}

	[Theory]
	[InlineData("rising_5000coins.", "Money", 5000), InlineData("rising_12000coins.", "Money", 12000)]
	[InlineData("rising_30000coins.", "Money", 30000), InlineData("rising_70000coins.", "Money", 70000)]
	[InlineData("rising_150000coins.", "Money", 150000), InlineData("rising_400000coins.", "Money", 400000)]
	[InlineData("rising_50gems.", "Gems", 50), InlineData("rising_150gems.", "Gems", 150)]
	[InlineData("rising_400gems.", "Gems", 400), InlineData("rising_1000gems.", "Gems", 1000)]
	[InlineData("rising_2200gems.", "Gems", 2200), InlineData("rising_5500gems.", "Gems", 5500)]
	public void ACompletedPurchaseCreditsItsPack(string id, string key, int amount)
	{
		Host.Start();
		int before = PlayerPrefs.GetInt(key);
		// ProcessPurchase returns Complete and credits the pack's amount to Money or Gems.
		Assert.Equal(PurchaseProcessingResult.Complete, Purchaser.Instance.ProcessPurchase(new PurchaseEventArgs(new Product(id))));
		Assert.Equal(before + amount, PlayerPrefs.GetInt(key));
	}

	[Fact]
	public void BackClosesTheGateOnceAndLoadsTheMenu()
	{
		Shop();
		var gate = GameObject.Find("NextSceneCanvas").GetComponentInChildren<Animator>();
		var sound = SoundManager.instance;
		// The second tap comes half a second after the first. Afterwards the gate's last trigger
		// is In and the click clip is the gate-close sound, and one second later the menu is
		// active with trigger Out.
		Host.Do("click BackClick");
		Host.Do("wait 0.5");
		Host.Do("click BackClick");
		Assert.Equal("In", gate.LastTrigger);
		Assert.Same(sound.GateCloseSound, sound.ButtonClick.clip);
		Host.Do("wait 1");
		Assert.Equal("GameMenu", SceneManager.GetActiveScene().name);
		Assert.Equal("Out", gate.LastTrigger);
	}
}
