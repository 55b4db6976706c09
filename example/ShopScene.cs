// The shop scene (Upgrade), built as its scene file would be: SceneShopController with the three pages and their
// labels, each tower's five stars, five upgrade buttons (one shown per level), "full" mark and price, the gem
// count, the free-gem and gem-pack buttons and the back button. Purchaser, AdManagerUnity and NextSceneCanvas are
// kept from GameMenu.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Host
{
	// The towers as the shop's fields name them (star<T>Tower, upgrade<T>Tower, full<T>Tower, coinPays<T>Tower);
	// the upgrade call spells Tober "Tobber". The first nine are on the tower page, the last on the archive page.
	static readonly string[] shopTowers = { "Machine", "Ice", "Laser", "Voltage", "Reaper", "Toxic", "Canon", "Tober", "Tesla", "Mission" };

	static void BuildShop()
	{
		Sounds(Add<SoundManager>("SoundManager"));
		var shop = Add<SceneShopController>("SceneShopController");
		UnityAction Call(string method) => (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), shop, method);

		string[] pageCalls = { "ClickTower", "ClickArchive", "ClickShop" }, labels = { "TOWER", "ARCHIVE", "SHOP" };
		shop.pagesUpgrade = new GameObject[3];
		shop.textButtonChoose = new Text[3];
		for (int i = 0; i < 3; i++)
		{
			shop.textButtonChoose[i] = Txt("textButtonChoose" + (i + 1), Btn(pageCalls[i], null, Call(pageCalls[i])).gameObject, labels[i]);
			shop.pagesUpgrade[i] = Obj("pagesUpgrade" + (i + 1));
		}
		shop.yourgems = Txt("yourgems");

		for (int t = 0; t < 10; t++)
		{
			string n = shopTowers[t] + "Tower", call = "ClickButtonUpgrade" + n.Replace("Tober", "Tobber");
			var tower = Obj(n, shop.pagesUpgrade[t < 9 ? 0 : 1]);
			var stars = new GameObject[5];
			var upgrades = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				stars[i] = Txt("star" + n + (i + 1), tower, "*").gameObject;
				upgrades[i] = Btn(call, tower, Call(call), false).gameObject;
			}
			Set(shop, "star" + n, stars);
			Set(shop, "upgrade" + n, upgrades);
			Set(shop, "full" + n, Txt("full" + n, tower, "FULL", false).gameObject);
			Set(shop, "coinPays" + n, Txt("coinPays" + n, tower));
		}

		var page = shop.pagesUpgrade[2];
		shop.FreeGemBtn1 = Btn("FreeGemBtn1", page, shop.VideoAds);
		shop.FreeGemBtn2 = Btn("FreeGemBtn2", page, shop.VideoAds);
		shop.FreeGemsBtn3 = Btn("FreeGemsBtn3", page, shop.VideoAds);
		for (int i = 1; i <= 6; i++) Btn("IAP_Gems" + i, page, Call("IAP_Gems" + i));
		Btn("BackClick", null, shop.BackClick);
	}
}
