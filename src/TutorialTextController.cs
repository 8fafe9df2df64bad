using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Only holds a backup tutorial Text reference; Start does nothing.
/// </summary>
public class TutorialTextController : MonoBehaviour {

    public Text backupText;

	// Use this for initialization
	void Start () {
		
	}
}
