/*
 * Holds one wall segment's scene objects and sets them up on request: the fence's shared material,
 * the distance marker's text, visibility and facing, the checkpoint's visibility, and a random mix
 * of street decorations. Direction, StartingBridgeIndex and NumberOfBridges are only stored here.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class WallController : MonoBehaviour {

	public float Direction;
	public int StartingBridgeIndex;
	public int NumberOfBridges;

	public GameObject Fence;
	public GameObject DistanceObject;
	public TextMeshProUGUI DistanceText;
	public GameObject CheckPoint;
	public List<GameObject> StreetDecorationList;

	public void SetFenceMaterial (Material material) {
		Fence.GetComponent<MeshRenderer>().sharedMaterial = material;
	}

	public void SetDistanceTextObjectTo (int distance) {
		DistanceText.text = distance + "m";
	}

	public void ActivateDistanceObject () {
		DistanceObject.SetActive(true);
	}

	/// <summary>
	/// The marker stands on the side of the road and faces along the given direction.
	/// </summary>
	public void PositionDistanceObjectUsingDirection (float direction) {
		DistanceObject.transform.rotation = Quaternion.Euler(0f, direction, 0f);
	}

	public void ActivateCheckPoint (bool isActive) {
		CheckPoint.SetActive(isActive);
	}

	public void RandomiseStreetDecoration () {
		for (int i = 0; i < StreetDecorationList.Count; i++) {
			// The int overload of Random.Range leaves out 2, so each decoration is shown or hidden
			// with even odds, independently of the others.
			StreetDecorationList[i].SetActive(Random.Range(0, 2) == 1);
		}
	}
}
