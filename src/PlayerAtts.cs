/*
 * Links the player to its HUD, where the tests read messages.
 */
using UnityEngine;

public class PlayerAtts : MonoBehaviour {

	public HUD hud;
}
