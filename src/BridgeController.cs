using UnityEngine;

public class BridgeController : MonoBehaviour {

	public int BridgeIndex;
	public bool tutorialModeOn;
	public bool hasShownWarningSign;
	// Distance from the bar's middle, across the road, within which a landing is perfect.
	public float PerfectDistance = 0.15f;
	public GameObject WarningSign;
	public ParticleSystem HitParticle;
	public ParticleSystem SplashParticle;

	GameObject bar;
	GameObject barParent;
	GameManager gameInstance;
	bool isPerfect;
	bool hasLanded;

	public void SetBarInstance (GameObject inputBar) {
		bar = inputBar;
	}

	public void SetBarParentInstance (GameObject inputBarParent) {
		barParent = inputBarParent;
	}

	public void SetGameInstance (GameManager game) {
		gameInstance = game;
	}

	public void SetBridgeMaterial (Material material) {
		GetComponent<MeshRenderer>().sharedMaterial = material;
	}

	public bool IsPerfectOn () {
		return isPerfect;
	}

	public void PlayHitParticle () {
		HitParticle.Play();
	}

	public void playSplash () {
		SplashParticle.Play();
	}

	/// <summary>
	/// Signed distance of the bridge's centre from the bar's middle, across the road: x on
	/// directions 0 and 180, z on 90 and 270.
	/// </summary>
	float GetOffsetFromBar () {
		float direction = Mathf.Round(barParent.transform.rotation.eulerAngles.y);
		if (direction == 90f || direction == 270f) {
			return transform.position.z - bar.transform.position.z;
		}
		return transform.position.x - bar.transform.position.x;
	}

	/// <summary>
	/// A bridge whose centre is off the bar's thickness misses it: the warning sign shows.
	/// </summary>
	public bool CheckIfBridgeFallOutsideBar () {
		float halfThickness = barParent.transform.localScale.x / 2f;
		if (Mathf.Abs(GetOffsetFromBar()) > halfThickness) {
			WarningSign.SetActive(true);
			hasShownWarningSign = true;
			return true;
		}
		return false;
	}

	public void DestroyWarningSign () {
		if (WarningSign != null) {
			Destroy(WarningSign);
		}
		hasShownWarningSign = false;
	}

	void OnCollisionEnter (Collision collision) {
		// Only the first landing on the bar counts.
		if (hasLanded || collision.gameObject != bar) {
			return;
		}
		hasLanded = true;
		gameInstance.AddScore();
		if (tutorialModeOn) {
			return;
		}
		if (Mathf.Abs(GetOffsetFromBar()) <= PerfectDistance) {
			isPerfect = true;
			gameInstance.IncrementBridgeScorePerfect();
			gameInstance.PlayPerfectSFX();
			barParent.GetComponent<BarController>().IssueCoin(transform.position + Vector3.up * 0.1f, BridgeIndex);
		}
	}
}
