/*
 * Keeps the coin balance with its on-screen Text and shows or hides the shop's popups and menus;
 * Awake puts this object in the static instance that SaveManager reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainManager : MonoBehaviour {

	public static MainManager instance;

	public int SoftCurrency;
	public Text SoftCurrencyText;
	public SoundManager SM;

	public GameObject NotEnoughMoneyPop;
	public GameObject RateGamePop;
	public GameObject WeaponOfferPop;
	public GameObject[] Menus;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Negative amounts spend, with no lower bound here, and the Text is rewritten on every call.
	/// </summary>
	public void AddSoftCurrency (int amount) {
		SoftCurrency += amount;
		SoftCurrencyText.text = SoftCurrency.ToString();
	}

	public void ShowNotEnoughMoneyPOP () {
		NotEnoughMoneyPop.SetActive(true);
	}

	public void ShowRateGamePop () {
		RateGamePop.SetActive(true);
	}

	public void CloseWeaponOfferPop () {
		WeaponOfferPop.SetActive(false);
	}

	public void CloseAllMenus () {
		foreach (GameObject menu in Menus) menu.SetActive(false);
	}
}
