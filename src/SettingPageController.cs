/*
 * Restores the saved mute choice at start and toggles it from two buttons; each setter relabels,
 * swaps the visible button, sets global listener volume and saves the choice.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SettingPageController : MonoBehaviour
{
	public GameObject soundLabel;
	public Button soundOffButton;
	public Button soundOnButton;

	private int isSoundMuted;
	private CanvasController canvasInstance;

	// Use this for initialization
	void Start ()
	{
		// A missing key reads as 0, so sound starts on.
		isSoundMuted = PlayerPrefs.GetInt ("SoundMutePref");
		if (isSoundMuted == 1) {
			SetSoundToOff ();
		} else {
			SetSoundToOn ();
		}
	}

	/// <summary>
	/// Must be called before Start, since both setters use the canvas.
	/// </summary>
	public void SetCanvasInstance(CanvasController canvas)
	{
		canvasInstance = canvas;
	}

	public void SetSoundToOff()
	{
		// Played while volume is still up, as SetSoundToOn plays it only after unmuting.
		canvasInstance.PlayTapSFX ();
		soundLabel.GetComponent<Text> ().text = I2.Loc.ScriptLocalization.Get("Sound is Off").ToUpper();
		soundOffButton.gameObject.SetActive (true);
		soundOnButton.gameObject.SetActive (false);
		AudioListener.volume = 0; //mute
		PlayerPrefs.SetInt ("SoundMutePref", 1);
	}

	public void SetSoundToOn()
	{
		soundLabel.GetComponent<Text> ().text = I2.Loc.ScriptLocalization.Get("Sound is On").ToUpper();
		soundOnButton.gameObject.SetActive (true);
		soundOffButton.gameObject.SetActive (false);
		AudioListener.volume = 1;
		canvasInstance.PlayTapSFX ();
		PlayerPrefs.SetInt ("SoundMutePref", 0);
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
