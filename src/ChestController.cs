using UnityEngine;
using DG.Tweening;

public class ChestController : MonoBehaviour {

	public AudioClip unlockSound;
	public GameObject lid;

	/// <summary>
	/// Opens the lid, plays the unlock sound and brings the item in from zero scale.
	/// </summary>
	public void OpenTheChest (GameObject objectToUnlock) {
		lid.transform.DOLocalRotate(new Vector3(-110f, 0f, 0f), 0.5f);
		GetComponent<AudioSource>().PlayOneShot(unlockSound);
		objectToUnlock.transform.DOScale(Vector3.one, 0.5f).SetDelay(0.5f);
		objectToUnlock.transform.DOBlendableMoveBy(Vector3.up, 0.5f).SetDelay(0.5f);
	}
}
