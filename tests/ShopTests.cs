/*
 * xUnit checks of ShopManager's button methods on the example scene, read back from the stub's
 * texts, sprites, active flags and PlayerPrefs. xUnit makes a new ShopTests per test, so each
 * starts at Scene.Build's 20000 coins, while static PlayerPrefs and Unibiller counts carry over
 * within a run.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test builds the scene through the example's own code and tears it down as Unity would.
public class ShopTests : IDisposable {

	/// <summary>
	/// Field initializers run in order, so Build sets MainManager.instance and Player.instance
	/// before the next two fields read them.
	/// </summary>
	ShopManager shop = Scene.Build();
	MainManager main = MainManager.instance;
	Player player = Player.instance;
	string Info { get { return player.GetComponent<PlayerAtts>().hud.InfoText.text; } }

	public void Dispose () {
		shop.gameObject.SetActive(false);
	}

	static int FullStars (GameObject[] stars) {
		return stars.Count(s => s.GetComponent<UnityEngine.UI.Image>().sprite.name == "FullStar");
	}

	[Fact]
	public void WeaponShopShowsOwnedMarksPricesAndTheSelectedWeapon () {
		// Owned mark i belongs to Weapon_(i+2)_Unlocked, so unlocking Weapon_3 should show only
		// index 1.
		player.Weapon_3_Unlocked = true;
		shop.CheckWeaponShopLocks();
		Assert.Equal(new[] { false, true, false, false, false, false }, shop.WeaponLocks.Select(l => l.activeSelf));
		Assert.Equal("3000", shop.WeaponPricesText[5].text);

		// Selection is 1-based: weapon 6 is WeaponImages[5], M16, priced 3000.
		shop.SelectWeapon(6);
		Assert.Equal("3000", shop.SelectedWeaponPrice.text);
		Assert.Equal("M16", shop.SelectedWeaponImage.sprite.name);
		Assert.Equal("Press here to buy", shop.SelectedWeaponPTB.text);
		Assert.Equal(4, FullStars(shop.WeaponShop_DamageStars));
		shop.SelectWeapon(2);
		Assert.Equal("", shop.SelectedWeaponPTB.text);
		Assert.True(shop.SelectedWeaponLock.activeSelf);
		Assert.Equal(1, FullStars(shop.WeaponShop_FireRateStars));
	}

	[Fact]
	public void BuyingTheSelectedWeaponSpendsSavesAndEquipsIt () {
		// Weapon 5, the Uzi, costs WeaponPrices[4] = 2000 and maps to Weapon_6_Unlocked and
		// Weapons[5], so 20000 - 2000 = 18000.
		shop.SelectWeapon(5);
		shop.BuySelectedWeapon();
		Assert.Equal(18000, main.SoftCurrency);
		Assert.True(player.Weapon_6_Unlocked);
		Assert.Equal(1, PlayerPrefs.GetInt("Weapon_6_Unlocked"));
		Assert.True(player.Weapons[5].activeSelf);
		Assert.False(player.Weapons[0].activeSelf);
		Assert.Equal("You bought the Uzi!", Info);

		shop.BuySelectedWeapon();
		Assert.Equal("You already own this weapon!", Info);
		Assert.Equal(18000, main.SoftCurrency);

		main.AddSoftCurrency(-17900);
		shop.BuyWeapon(1);
		Assert.True(main.NotEnoughMoneyPop.activeSelf);
		Assert.False(player.Weapon_2_Unlocked);
	}

	[Fact]
	public void TheOfferedWeaponCostsHalf () {
		// Mp5's 1000 halved gives 20000 - 500 = 19500, and index 2 maps to Weapon_4 by the i+2
		// rule.
		shop.BuyWeaponInOffer();
		Assert.True(player.Weapon_4_Unlocked);
		Assert.Equal(19500, main.SoftCurrency);
		Assert.False(main.WeaponOfferPop.activeSelf);

		shop.BuyWeapon(1);
		Assert.True(player.Weapon_2_Unlocked);
		Assert.Equal(19300, main.SoftCurrency);
	}

	[Fact]
	public void AmmoRefillCosts100 () {
		shop.BuyAmmoRefill();
		Assert.Equal(19900, main.SoftCurrency);
		Assert.True(player.AmmoBox.activeSelf);

		main.AddSoftCurrency(-19810);
		shop.BuyAmmoRefill();
		Assert.Equal(90, main.SoftCurrency);
		Assert.True(main.NotEnoughMoneyPop.activeSelf);
	}

	[Fact]
	public void BuyingACarSetsItsTypeAndSkin () {
		// Type 02, skin 01: CarPrices[2] = 3000 leaves 17000 and shows Cars[2].
		shop.buyCar("02_01");
		Assert.Equal(17000, main.SoftCurrency);
		Assert.Equal((2, 1), (player.PlayerCarType, player.PlayerCarSkin));
		Assert.True(player.Cars[2].activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerCarType"));
		Assert.True(main.RateGamePop.activeSelf);

		shop.buyCar("02_01");
		Assert.Equal("You already own this car!", Info);
		Assert.Equal(17000, main.SoftCurrency);
	}

	[Fact]
	public void ACoinPackIsCreditedOnlyWhenPaid () {
		shop.BuySoftCurrencyPack(3);
		Assert.Equal(20000, main.SoftCurrency);

		// CompletePurchases is static, so it is cleared straight after the one paid call to keep
		// other tests unpaid; pack 3 is expected to add 5000.
		Unibiller.CompletePurchases = true;
		shop.BuySoftCurrencyPack(3);
		Unibiller.CompletePurchases = false;
		Assert.Equal(25000, main.SoftCurrency);
		Assert.False(main.Menus[0].activeSelf);
		Assert.True(main.RateGamePop.activeSelf);
	}
}
