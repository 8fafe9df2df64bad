/*
 * Stops every DOTween tween on this bar's transform when it collides.
 */
using UnityEngine;
using DG.Tweening;

public class MyBarController : MonoBehaviour {

	void OnCollisionEnter(Collision collision) {
		Debug.Log ("Collide at bar");
		transform.DOKill();
	}
}
