/*
 * Runs the in-game shop. It sells weapons and cars for the soft currency kept by MainManager,
 * shows weapon stats as stars, and sells currency packs through Unibiller. Weapon ownership is
 * read by reflection from Player fields named "Weapon_N_Unlocked": shop number num maps to field
 * num+1 and to price and image index num-1. Awake caches the Unibiller item list, which
 * BuySoftCurrencyPack and onPurchased both index by position, while OnEnable and OnDisable attach
 * and detach the purchase listener. IsOffer is shared state: BuyWeaponInOffer sets it and
 * BuyWeapon clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

	/// <summary>
	/// Singleton reference assigned in Awake; if several shops exist, the last one to wake wins.
	/// </summary>
	public static ShopManager instance;

	public int[] CarPrices;
	public int[] WeaponPrices;
	public GameObject[] WeaponLocks;
	public Text[] WeaponPricesText;
	public Sprite[] WeaponImages;
	public Sprite[] CarImages;

    /// <summary>
    /// Filled in Awake; onPurchased ties positions 0 to 5 to fixed currency amounts, and
    /// BuySoftCurrencyPack reaches them with a 1-based number.
    /// </summary>
    private PurchasableItem[] items;
    /// <summary>
    /// While true, BuyWeapon halves the price and picks the weapon from the offer popup's sprite
    /// name instead of its argument.
    /// </summary>
    [HideInInspector] public bool IsOffer = false;

	public Sprite EmptyStar;
	public Sprite FullStar;

	public GameObject[] WeaponShop_DamageStars;
	public GameObject[] WeaponShop_ClipStars;
	public GameObject[] WeaponShop_FireRateStars;

	public GameObject SelectedWeaponLock;
	public Text SelectedWeaponPrice;
	public Text SelectedWeaponPTB;
	public Image SelectedWeaponImage;

	/// <summary>
	/// Shop number last passed to SelectWeapon, later bought by BuySelectedWeapon; it stays 0 until
	/// SelectWeapon runs.
	/// </summary>
	private int SelectedWeaponInt;
	// Use this for initialization

	void Awake () {
		instance = this;
        Unibiller.Initialise();
        items = Unibiller.AllPurchasableItems;
    }

    void OnEnable () {
        Debug.Log("Unibill add Listener");
        Unibiller.onPurchaseCompleteEvent += onPurchased;
    }

    void OnDisable () {
        Debug.Log("Unibill remove Listener");
        Unibiller.onPurchaseCompleteEvent -= onPurchased;
    }

	public void CheckWeaponShopLocks () {

		// Starts at 2 so that WeaponLocks[0] pairs with Weapon_2_Unlocked; with 6 locks the loop
		// reads fields 2 through 7. A lock object is shown when its field is true.
		for (int c = 2; c <= WeaponLocks.Length+1; c++) {
			if ((bool)Player.instance.GetType().GetField("Weapon_"+c+"_Unlocked").GetValue(Player.instance)) {
				WeaponLocks[c-2].SetActive(true);
			} else {
				WeaponLocks[c-2].SetActive(false);
			}
		}
			
		// WeaponPrices needs at least as many entries as WeaponPricesText.
		for (int j = 0; j < WeaponPricesText.Length; j++) {
			WeaponPricesText[j].text = WeaponPrices[j].ToString();
		}

	}

	public void SelectWeapon (int num) {

		SelectedWeaponInt = num;

		// For num 3 this reads Weapon_4_Unlocked, then uses WeaponPrices[2] and WeaponImages[2].
		// GetField returns null for a name with no matching field, so such a num throws here.
		if (!(bool)Player.instance.GetType().GetField("Weapon_"+(num+1)+"_Unlocked").GetValue(Player.instance)) {
            SelectedWeaponLock.SetActive(false);
			SelectedWeaponPTB.text = "Press here to buy";
		} else {
            SelectedWeaponLock.SetActive(true);
			SelectedWeaponPTB.text = "";
		}

		SelectedWeaponPrice.text = WeaponPrices[num-1].ToString();
		SelectedWeaponImage.sprite = WeaponImages[num-1];

		// Star ratings are fixed for numbers 1 to 6; any other number leaves the stars from the
		// previous selection.
		if (num == 1) {
			SetStars(WeaponShop_DamageStars, 1);
			SetStars(WeaponShop_ClipStars, 1);
			SetStars(WeaponShop_FireRateStars, 2);
		}
		if (num == 2) {
			SetStars(WeaponShop_DamageStars, 4);
			SetStars(WeaponShop_ClipStars, 1);
			SetStars(WeaponShop_FireRateStars, 1);
		}
		if (num == 3) {
			SetStars(WeaponShop_DamageStars, 2);
			SetStars(WeaponShop_ClipStars, 2);
			SetStars(WeaponShop_FireRateStars, 2);
		}
		if (num == 4) {
			SetStars(WeaponShop_DamageStars, 3);
			SetStars(WeaponShop_ClipStars, 3);
			SetStars(WeaponShop_FireRateStars, 2);
		}
		if (num == 5) {
			SetStars(WeaponShop_DamageStars, 2);
			SetStars(WeaponShop_ClipStars, 2);
			SetStars(WeaponShop_FireRateStars, 5);
		}
		if (num == 6) {
			SetStars(WeaponShop_DamageStars, 4);
			SetStars(WeaponShop_ClipStars, 4);
			SetStars(WeaponShop_FireRateStars, 4);
		}
	}

	public void BuySelectedWeapon () {
		BuyWeapon(SelectedWeaponInt);
	}

	/// <summary>
	/// Fills the first count stars and empties the rest. With 5 stars and count 2, that gives 2
	/// full and 3 empty; a count at or above the length fills them all.
	/// </summary>
	private void SetStars (GameObject[] stars, int count) {
		for (int c = 0; c < stars.Length; c++) {
			if (c < count) {
				stars[c].GetComponent<Image>().sprite = FullStar;
			} else {
				stars[c].GetComponent<Image>().sprite = EmptyStar;
			}
		}
	}

    public void BuySoftCurrencyPack(int num)
    {
        // num is 1-based, so pack 1 buys items[0]; currency is granted later in onPurchased, not
        // here.
        Unibiller.initiatePurchase(items[num-1], "");
    }

    public void BuyAmmoRefill () {

		// An ammo refill costs a flat 100 soft currency.
		if (MainManager.instance.SoftCurrency >= 100) {
			MainManager.instance.SM.PlayBuyItem();
			MainManager.instance.AddSoftCurrency(-100);
			Player.instance.SpawnAmmoBox ();
			if (GoogleAnalyticsV4.instance != null) GoogleAnalyticsV4.instance.LogEvent ("Shop", "Bought", "Ammo Refill", 0);
		} else {
			MainManager.instance.ShowNotEnoughMoneyPOP();
		}
		
	}

	public void buyCar (string TypeString) {

		// Expects two car digits, any character at index 2, then two skin digits: "03_01" gives
		// Cnum 3 and Snum 1.
		int Cnum = int.Parse(TypeString.Substring(0, 2));
		int Snum = int.Parse(TypeString.Substring(3, 2));

		// Only the current car counts as owned, and only with the same skin. Buying replaces the
		// current car, and the price comes from CarPrices[Cnum] whatever the skin.
		bool notOwned = true;

		if (Cnum == Player.instance.PlayerCarType) {
			notOwned = false;
			if (Snum != Player.instance.PlayerCarSkin) {
				notOwned = true;
			}
		}

		if (notOwned) {

			int finalPrice = CarPrices[Cnum];

			if (MainManager.instance.SoftCurrency >= finalPrice) {

				MainManager.instance.AddSoftCurrency(-finalPrice);
				MainManager.instance.SM.PlayBuyItem();

				Player.instance.PlayerCarType = Cnum;
				Player.instance.PlayerCarSkin = Snum;

				Player.instance.GetComponent<PlayerAtts>().hud.ChangeInfoText("You bought a new Car!", 2f);

				// The new type and skin are saved before the car is respawned.
				SaveManager.instance.SaveGame(false);
				Player.instance.SpawnPlayerCar(false);

				if (Cnum >= 2) {
					if (PlayerPrefs.GetInt("AskForRating") != 1) {
						MainManager.instance.ShowRateGamePop();
					}
				}

				if (GoogleAnalyticsV4.instance != null) GoogleAnalyticsV4.instance.LogEvent ("Shop", "Bought", "Car: "+Cnum, 0);

			} else {
				MainManager.instance.ShowNotEnoughMoneyPOP();
			}

		} else {
			Player.instance.GetComponent<PlayerAtts>().hud.ChangeInfoText("You already own this car!", 2f);
		}

	}

	public void BuyWeaponInOffer () {
		// The 0 passed here is replaced inside BuyWeapon by the number matched from the offer
		// popup's sprite name.
		IsOffer = true;
		BuyWeapon(0);
	}

	public void BuyWeapon (int num) {

		int finalPrice = 0;
		// Looked up on every call, offer or not, so the popup must have a child named
		// "WeaponImage".
		Image WOImage = MainManager.instance.WeaponOfferPop.transform.Find("WeaponImage").GetComponent<Image>();
		

		if (IsOffer) {
			if (WOImage.sprite.name == "Pistol") num = 1;
			if (WOImage.sprite.name == "Magnum") num = 2;
			if (WOImage.sprite.name == "Mp5") num = 3;
			if (WOImage.sprite.name == "Thompson") num = 4;
			if (WOImage.sprite.name == "Uzi") num = 5;
			if (WOImage.sprite.name == "M16") num = 6;
		}

		if (!(bool)Player.instance.GetType().GetField("Weapon_" + (num+1) + "_Unlocked").GetValue(Player.instance)) {

			finalPrice = WeaponPrices[num-1];

			// Integer division rounds down: 1500 becomes 750 and 999 becomes 499.
			if (IsOffer) finalPrice /= 2;

			if (MainManager.instance.SoftCurrency >= finalPrice) {

				MainManager.instance.AddSoftCurrency(-finalPrice);
				MainManager.instance.SM.PlayBuyItem();

				// Number n sets Weapon_(n+1)_Unlocked, the same field the reflection check above
				// reads.
				if (num == 1) { Player.instance.Weapon_2_Unlocked = true; Player.instance.GetComponent<PlayerAtts>().hud.ChangeInfoText("You bought the Pistol!", 2f); }
				if (num == 2) { Player.instance.Weapon_3_Unlocked = true; Player.instance.GetComponent<PlayerAtts>().hud.ChangeInfoText("You bought the Magnum!", 2f); }
				if (num == 3) { Player.instance.Weapon_4_Unlocked = true; Player.instance.GetComponent<PlayerAtts>().hud.ChangeInfoText("You bought the Mp5!", 2f); }
				if (num == 4) { Player.instance.Weapon_5_Unlocked = true; Player.instance.GetComponent<PlayerAtts>().hud.ChangeInfoText("You bought the Thompson!", 2f); }
				if (num == 5) { Player.instance.Weapon_6_Unlocked = true; Player.instance.GetComponent<PlayerAtts>().hud.ChangeInfoText("You bought the Uzi!", 2f); }
				if (num == 6) { Player.instance.Weapon_7_Unlocked = true; Player.instance.GetComponent<PlayerAtts>().hud.ChangeInfoText("You bought the M16!", 2f); }
				if (num == 7) { Player.instance.Weapon_8_Unlocked = true; Player.instance.GetComponent<PlayerAtts>().hud.ChangeInfoText("You bought the Pistol!", 2f); }
				if (num == 8) { Player.instance.Weapon_9_Unlocked = true; Player.instance.GetComponent<PlayerAtts>().hud.ChangeInfoText("You bought the Pistol!", 2f); }
				if (num == 9) { Player.instance.Weapon_10_Unlocked = true; Player.instance.GetComponent<PlayerAtts>().hud.ChangeInfoText("You bought the Pistol!", 2f); }

				SaveManager.instance.SaveGame(false);
				// Spawned with num+1, the same index used for the unlocked field.
				Player.instance.SpawnWeapon(num+1);

				// The offer popup is closed after any successful weapon purchase, offer or not.
				MainManager.instance.CloseWeaponOfferPop();

				if (num >= 4) {
					if (PlayerPrefs.GetInt("AskForRating") != 1) {
						MainManager.instance.ShowRateGamePop();
					}
				}

				if (IsOffer) {
					if (Analytics.gua != null) if (GoogleAnalyticsV4.instance != null) GoogleAnalyticsV4.instance.LogEvent ("Shop", "BoughtAsSpecialOffer", "Weapon: "+WOImage.sprite.name, 0);
				} else {
					if (Analytics.gua != null) if (GoogleAnalyticsV4.instance != null) GoogleAnalyticsV4.instance.LogEvent ("Shop", "Bought", "Weapon: "+num, 0);
				}

			} else {
				MainManager.instance.ShowNotEnoughMoneyPOP();
			}

			

		} else {
			Player.instance.GetComponent<PlayerAtts>().hud.ChangeInfoText("You already own this weapon!", 2f);
		}

		// Cleared whatever the outcome, so a later normal purchase pays full price.
		IsOffer = false;
	}

    void onPurchased(PurchaseEvent e)
    {
        Debug.Log("Unibill purchase completed in Menu_Shop_HardCurrency.cs");
        Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
        Debug.Log("Receipt: " + e.Receipt);

        Debug.Log(string.Format("{0} has now been purchased {1} times.",
            e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));

        // Maps pack positions to amounts: items[0] gives 1000 up to items[5] giving 50000. This
        // needs at least six items. An id matching none of them adds nothing, but the code still
        // logs it, closes the menus and may ask for a rating.
        if (e.PurchasedItem.Id == items[0].Id)
        {
            MainManager.instance.AddSoftCurrency(1000);
        }
        if (e.PurchasedItem.Id == items[1].Id)
        {
            MainManager.instance.AddSoftCurrency(2000);
        }
        if (e.PurchasedItem.Id == items[2].Id)
        {
            MainManager.instance.AddSoftCurrency(5000);
        }
        if (e.PurchasedItem.Id == items[3].Id)
        {
            MainManager.instance.AddSoftCurrency(10000);
        }
        if (e.PurchasedItem.Id == items[4].Id)
        {
            MainManager.instance.AddSoftCurrency(20000);
        }
        if (e.PurchasedItem.Id == items[5].Id)
        {
            MainManager.instance.AddSoftCurrency(50000);
        }

        if (GoogleAnalyticsV4.instance != null) GoogleAnalyticsV4.instance.LogEvent ("Shop", "Bought", "CurrencyPack_" + e.PurchasedItem.Id, 0);
        MainManager.instance.CloseAllMenus();

		// Unless AskForRating is 1, a rating request follows every completed store purchase.
		if (PlayerPrefs.GetInt("AskForRating") != 1) {
			MainManager.instance.ShowRateGamePop();
		}
    }
}
