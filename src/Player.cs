/*
 * Holds the player's weapon unlock flags, car choice and scene objects, and shows one weapon and
 * one car by hiding the rest; Awake fills the static instance.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public static Player instance;

	public bool Weapon_2_Unlocked, Weapon_3_Unlocked, Weapon_4_Unlocked, Weapon_5_Unlocked, Weapon_6_Unlocked;
	public bool Weapon_7_Unlocked, Weapon_8_Unlocked, Weapon_9_Unlocked, Weapon_10_Unlocked;
	public int PlayerCarType;
	public int PlayerCarSkin;

	public GameObject[] Weapons;
	public GameObject[] Cars;
	public GameObject AmmoBox;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// num is 1-based: 6 shows Weapons[5], while 0 or a number past the array hides every weapon.
	/// </summary>
	public void SpawnWeapon (int num) {
		for (int c = 0; c < Weapons.Length; c++) {
			Weapons[c].SetActive(c == num-1);
		}
	}

	public void SpawnPlayerCar (bool atStart) {
		for (int c = 0; c < Cars.Length; c++) {
			Cars[c].SetActive(c == PlayerCarType);
		}
	}

	public void SpawnAmmoBox () {
		AmmoBox.SetActive(true);
	}
}
