// The host's part that Unity plays: builds the scene the editor would hold, then runs each line of
// standard input, "Method [argument]", as a Button's OnClick call on the ShopManager.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Scene.Build stands in for the editor's saved scene; Awake runs inside AddComponent, so every
// static instance is set before the first command.
ShopManager shop = Scene.Build();
for (string line; (line = Console.ReadLine()) != null;) {
	// Empty parts are dropped, so extra spaces do no harm and a blank line yields no words and is
	// skipped.
	string[] call = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (call.Length == 0) continue;
	MethodInfo method = typeof(ShopManager).GetMethod(call[0]);
	if (method == null) { Console.WriteLine("No button calls " + call[0]); continue; }
	// Word i+1 fills parameter i via Convert.ChangeType, so "BuyWeapon 1" passes the int 1; extra
	// words are ignored, while a missing or unparsable word throws out of the loop and ends the
	// program.
	method.Invoke(shop, method.GetParameters().Select((p, i) => Convert.ChangeType(call[i + 1], p.ParameterType)).ToArray());
}

public static class Scene {

	static T Add<T> (string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

	/// <summary>
	/// Names are numbered from 1, so index 0 of Objects("Car_", 4) is Car_1.
	/// </summary>
	static GameObject[] Objects (string name, int count) {
		return Enumerable.Range(1, count).Select(n => new GameObject(name + n)).ToArray();
	}

	static GameObject Hidden (string name) {
		GameObject o = new GameObject(name);
		o.SetActive(false);
		return o;
	}

	public static ShopManager Build () {
		MainManager main = Add<MainManager>("MainManager");
		main.SoftCurrencyText = Add<Text>("Coins");
		main.NotEnoughMoneyPop = Hidden("NotEnoughMoneyPop");
		main.RateGamePop = Hidden("RateGamePop");
		// Left shown, unlike the two popups above, and also listed in Menus, so CloseAllMenus
		// hides it along with ShopMenu.
		main.WeaponOfferPop = new GameObject("WeaponOfferPop");
		Image offerImage = Add<Image>("WeaponImage");
		offerImage.gameObject.transform.SetParent(main.WeaponOfferPop.transform);
		main.Menus = new[] { new GameObject("ShopMenu"), main.WeaponOfferPop };
		main.SM = Add<SoundManager>("SoundManager");
		main.SM.gameObject.AddComponent<AudioSource>();
		main.SM.BuyItem = new AudioClip { name = "BuyItem" };
		Add<SaveManager>("SaveManager");
		Add<GoogleAnalyticsV4>("Analytics");

		Player player = Add<Player>("Player");
		player.Weapons = Objects("Weapon_", 7);
		player.Cars = Objects("Car_", 4);
		player.AmmoBox = Hidden("AmmoBox");
		HUD hud = Add<HUD>("HUD");
		hud.InfoText = Add<Text>("InfoText");
		player.gameObject.AddComponent<PlayerAtts>().hud = hud;

		ShopManager shop = Add<ShopManager>("ShopManager");
		// The index is the car type; the tests expect buying car "02_01" to cost CarPrices[2],
		// 3000.
		shop.CarPrices = new[] { 0, 1500, 3000, 6000 };
		shop.WeaponPrices = new[] { 200, 500, 1000, 1500, 2000, 3000 };
		shop.WeaponLocks = Objects("WeaponLock_", 6);
		shop.WeaponPricesText = Enumerable.Range(1, 6).Select(n => Add<Text>("WeaponPrice_" + n)).ToArray();
		shop.WeaponImages = new[] { "Pistol", "Magnum", "Mp5", "Thompson", "Uzi", "M16" }.Select(n => new Sprite { name = n }).ToArray();
		shop.EmptyStar = new Sprite { name = "EmptyStar" };
		shop.FullStar = new Sprite { name = "FullStar" };
		shop.WeaponShop_DamageStars = Stars("DamageStar_");
		shop.WeaponShop_ClipStars = Stars("ClipStar_");
		shop.WeaponShop_FireRateStars = Stars("FireRateStar_");
		shop.SelectedWeaponLock = new GameObject("SelectedWeaponLock");
		shop.SelectedWeaponPrice = Add<Text>("SelectedWeaponPrice");
		shop.SelectedWeaponPTB = Add<Text>("SelectedWeaponPTB");
		shop.SelectedWeaponImage = Add<Image>("SelectedWeaponImage");

		// The offer shows WeaponImages[2], Mp5; the tests expect buying the offer to cost half of
		// WeaponPrices[2], 500.
		offerImage.sprite = shop.WeaponImages[2];
		player.SpawnWeapon(1);
		player.SpawnPlayerCar(true);
		// Every test's expected balance counts down from this 20000, e.g. an Uzi at 2000 leaves
		// 18000.
		main.AddSoftCurrency(20000);
		return shop;
	}

	static GameObject[] Stars (string name) {
		GameObject[] stars = Objects(name, 5);
		foreach (GameObject star in stars) star.AddComponent<Image>();
		return stars;
	}
}
