/*
 * Copies balance, car and weapon flags into PlayerPrefs, read from the static MainManager and
 * Player instances.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour {

	public static SaveManager instance;

	void Awake () {
		instance = this;
	}

	public void SaveGame (bool showInfo) {
		Player p = Player.instance;
		PlayerPrefs.SetInt("SoftCurrency", MainManager.instance.SoftCurrency);
		PlayerPrefs.SetInt("PlayerCarType", p.PlayerCarType);
		PlayerPrefs.SetInt("PlayerCarSkin", p.PlayerCarSkin);
		// Reads Weapon_2 to Weapon_10 by field name, so renaming one makes GetField return null
		// and the save throw.
		for (int c = 2; c <= 10; c++) {
			PlayerPrefs.SetInt("Weapon_"+c+"_Unlocked", (bool)p.GetType().GetField("Weapon_"+c+"_Unlocked").GetValue(p) ? 1 : 0);
		}
	}
}
