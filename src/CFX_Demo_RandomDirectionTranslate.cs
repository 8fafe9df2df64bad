/*
 * Each frame, moves the object by a random direction chosen once at Start, and can add gravity as
 * an extra displacement.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour {
	public bool gravity = false;
	Vector3 dir;
	public float speed = 30;
	public Vector3 baseDir=Vector3.zero;
	public Vector3 axis = Vector3.forward;
	void Start()
	{
		// All three components fall in 0 to 360, so the normalized vector has no negative part;
		// with axis forward, only its z survives the Scale.
		dir=new Vector3(Random.Range(0f,360f), Random.Range(0f,360f), Random.Range(0f,360f)).normalized;
		dir.Scale(axis);
		dir+=baseDir;
	}

	void Update()
	{
		transform.Translate(dir * speed * Time.deltaTime);
		if (gravity)
			transform.Translate(Physics.gravity * Time.deltaTime);
	}
}
