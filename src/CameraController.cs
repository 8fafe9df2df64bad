using UnityEngine;
using DG.Tweening;

public class CameraController : MonoBehaviour {

	public Vector3 LatestCameraPositionBeforeNextLevel;

	Vector3 originalRotation;

	void Awake () {
		// The rotation the scene gives the camera; looks at the car turn it away for a while.
		originalRotation = transform.rotation.eulerAngles;
	}

	public void RotateCameraToOriginalRotation () {
		transform.DORotate(originalRotation, 0.5f);
	}
}
