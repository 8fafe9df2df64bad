/*
 * Paints every mesh vertex one fixed colour at start and ends the game for any object colliding
 * with this plane.
 */
using UnityEngine;

public class PlaneController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Color originalColor = new Color (0.10980392f, 0f, 0.2784314f);
		Mesh mesh = GetComponent<MeshFilter> ().mesh;
		Vector3[] vertices = mesh.vertices;
		Color32[] colors = new Color32[vertices.Length];
		for (int i = 0; i < vertices.Length; i++) {
			// The Color converts to Color32 on assignment.
			colors[i] = originalColor;
		}
		mesh.colors32 = colors;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter(Collision other){
		GameManager.SetGameOver(other.gameObject);
		Debug.Log("Collide from Plane");
	}
}
