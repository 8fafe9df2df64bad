using UnityEngine;

public class TargetController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}

	
	/// <summary>
	/// Any collider entering this trigger ends the run, passing the object that hit it.
	/// </summary>
	private void OnTriggerEnter (Collider other)
	{
		GameManager.SetGameOver (other.gameObject);
	}
}
