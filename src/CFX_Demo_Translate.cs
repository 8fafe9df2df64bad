/*
 * At Start, randomizes the local Euler angles, with rotation masking which axes vary. It then
 * moves along local axis at speed units per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour {
	public bool gravity = false;
	Vector3 dir;
	public float speed = 30;
	public Vector3 rotation=Vector3.forward;
	public Vector3 axis = Vector3.forward;
	void Start()
	{
		dir=new Vector3(Random.Range(0f,360f), Random.Range(0f,360f), Random.Range(0f,360f));
		dir.Scale(rotation);
		transform.localEulerAngles=dir;
	}

	void Update()
	{
		transform.Translate(axis * speed * Time.deltaTime,Space.Self);
	}
}
