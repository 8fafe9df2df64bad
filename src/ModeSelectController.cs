/*
 * Keeps the first instance alive across scene loads and destroys later copies, while the chosen
 * mode and theme are held statically.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ModeSelectController : MonoBehaviour {

	public static ModeSelectController Instance;
	public static ObscuredInt ModeSelected;
	public static ObscuredInt ThemeSelected;

	void Awake(){
		if(Instance == null){
			DontDestroyOnLoad(this.gameObject);
			Instance = this;
		} else if(Instance != this){
			Destroy(gameObject);
		}
	}

}
