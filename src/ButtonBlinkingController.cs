/*
 * Makes this object's Button blink by switching its normal colour between black and white every
 * 0.4 seconds in a coroutine started from Start, until StopBlinking clears the shared flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class ButtonBlinkingController : MonoBehaviour {

	Button button;
	bool shouldBlink = true;

	// Use this for initialization
	void Start () {
		button = GetComponent<Button>();
		StartCoroutine("BlinkButton");
	}

	public void StopBlinking() {
		shouldBlink = false;
	}

	IEnumerator BlinkButton() {
		// The flag is checked only once per cycle, so after StopBlinking the current cycle
		// completes and the button is left white.
		while(shouldBlink) {
			var tempColorBlock = button.colors;
			tempColorBlock.normalColor = Color.black;
			button.colors = tempColorBlock;
			yield return new WaitForSeconds(.4f);
			tempColorBlock = button.colors;
			tempColorBlock.normalColor = Color.white;
			button.colors = tempColorBlock;
			yield return new WaitForSeconds(.4f);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
