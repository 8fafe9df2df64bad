/*
 * Menu handlers record the chosen mode and theme in ModeSelectController's static fields, which
 * outlive scene loads. Picking a mode swaps the mode buttons for the theme buttons, and picking a
 * theme loads the Theme scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class MenuController : MonoBehaviour {
	public Button TronButton;
	public Button OriginalButton;
	public Button EndlessButton;
	public Button LevelButton;

	public void ActivateStyle(){
		TronButton.gameObject.SetActive (true);
		OriginalButton.gameObject.SetActive (true);
		EndlessButton.gameObject.SetActive (false);
		LevelButton.gameObject.SetActive (false);
	}

	public void StyleChoice(int Choice){
		// Stored before loading so the Theme scene can read it.
		ModeSelectController.ThemeSelected = Choice;
		Debug.Log ("Choice is " + Choice);
		SceneManager.LoadSceneAsync ("Theme");
	}
		
	public void PlayLevel(){
		Debug.Log ("theme selected");
		ModeSelectController.ModeSelected = ModeSelected.Level;
		ActivateStyle ();
	}
	
	public void PlayEndless(){
		Debug.Log ("endless selected");
		ModeSelectController.ModeSelected = ModeSelected.Endless;
		ActivateStyle ();
	}
}
