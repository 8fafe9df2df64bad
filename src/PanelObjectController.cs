/*
 * Fills this panel with one display copy of each car prefab in the player's list, giving each a
 * layout, collider, kinematic body and scroll component. SetCharacterActive then highlights and
 * spins one entry of the separately assigned Character array.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelObjectController : MonoBehaviour {

	// variables
	public PlayerController player;

	// Use this for initialization
	void Start () {
		SpawnCars ();
	}

	void SpawnCars(){

		float originalPosition = 3.1f;
		float originalY = -50f;
		float spacingX = 4f;
		for(int i = 0; i < player.CarList.Count ; i++)
		{
			GameObject CarObject = Instantiate (player.CarList[i]);
			CarObject.AddComponent<LayoutElement> ();
			CarObject.GetComponent<LayoutElement> ().preferredWidth = 1 ;
			CarObject.GetComponent<RectTransform> ().anchorMin = new Vector2 (0,1);
			CarObject.GetComponent<RectTransform> ().anchorMax = new Vector2 (0,1);
			CarObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (4f, 50f);
			CarObject.GetComponent<RectTransform> ().localScale = new Vector3 (1.5f, 1.5f, 1.5f);
			CarObject.AddComponent<CarClass>();
			// The list index is cast to CarType, so the order of CarList must match that enum.
			CarObject.GetComponent<CarClass>().CreateNewCar((CarClass.CarType)i);

			CarObject.name = CarObject.GetComponent<CarClass> ().carName;
			CarObject.layer = 13;
			// Cars sit 4 units apart starting from x 3.1, so the third car (i = 2) is at 11.1.
			// Because SetParent is called with false, these values become positions local to the
			// panel.
			CarObject.transform.position = new Vector3 (originalPosition + spacingX * i, originalY, 0f);
			CarObject.transform.SetParent (this.transform, false);

			CarObject.AddComponent <ScrollCharacterController>();

			CarObject.AddComponent <BoxCollider> ();
			CarObject.GetComponent <BoxCollider> ().center = new Vector3 (-0.04f, 0.416f, 0.014f);
			CarObject.GetComponent <BoxCollider> ().size = new Vector3 (1.13f, 0.79f, 1.66f);

			CarObject.AddComponent <Rigidbody> ();
			// Kinematic so the collider is present without physics moving the car.
			CarObject.GetComponent <Rigidbody> ().isKinematic = true;

			Vector3 rotation = CarObject.transform.rotation.eulerAngles;
			rotation.y = 150f;
			CarObject.transform.rotation = Quaternion.Euler (rotation);
		}

	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The index must lie within Character, which SpawnCars does not fill.
	/// </summary>
	public void SetCharacterActive(int index){
		
		Character[index].SetColorOn ();
		Character[index].StartRotating ();

	}

	public ScrollCharacterController[] Character;

}
