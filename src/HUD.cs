/*
 * Holds the Text that player messages go to; ChangeInfoText overwrites it with each new message.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour {

	public Text InfoText;

	public void ChangeInfoText (string text, float seconds) {
		InfoText.text = text;
	}
}
