/*
 * Animates one car model. Awake sets a wheel speed of 500 degrees per second and adds colliders to
 * the body and the four wheels. Drive and StopDriving switch wheel spinning and the optional
 * particle effect on and off. Update spins the wheels and, while horns are allowed, sounds the
 * horn on a left click.
 */
using UnityEngine;

public class CarMovement : MonoBehaviour {

	public ParticleSystem carParticle;//Use this for when car is driving on screen
	public GameObject Body;
	public GameObject Wheel1;
	public GameObject Wheel2;
	public GameObject Wheel3;
	public GameObject Wheel4;

	
	bool isDriving = false;
	
	bool allowHorns = false;
	
	float turnSpeed;
	Material carMaterial;
	
	void Awake()
	{
		turnSpeed = 500f;
		
		SetupWheel();
		SetupBody();
	}
	
	public void SetWheelSpeed(float wheelSpeed)
	{
		turnSpeed = wheelSpeed;
	}
	
	public void Horn()
	{
		// Needs an AudioSource on the same GameObject as this component.
		GetComponent<AudioSource>().Play();
	}

	
	public void SetCarMaterial(Material CarMaterial)
	{
		carMaterial = CarMaterial;
		Body.GetComponent<MeshRenderer>().material = carMaterial;
	}
	
	void SetupBody()
	{
		Body.AddComponent<BoxCollider>();
	}

	void SetupWheel()
	{
		Wheel1.AddComponent<SphereCollider>();
		Wheel2.AddComponent<SphereCollider>();
		Wheel3.AddComponent<SphereCollider>();
		Wheel4.AddComponent<SphereCollider>();
	}

	void Update () {
		
		if(isDriving)
		{
			// Rotate turns each wheel by degrees about its own x axis; at the default 500 and a
			// 0.02-second frame, each wheel turns 10 degrees.
			Wheel1.transform.Rotate(Vector3.right,turnSpeed*Time.deltaTime);
			Wheel2.transform.Rotate(Vector3.right,turnSpeed*Time.deltaTime);
			Wheel3.transform.Rotate(Vector3.right,turnSpeed*Time.deltaTime);
			Wheel4.transform.Rotate(Vector3.right,turnSpeed*Time.deltaTime);
		}
		
		if(allowHorns)
		{
			if(Input.GetMouseButtonDown(0))
			{
				Horn();
			}
		}
	}
	
	public void SetAllowHorn(bool allow)
	{
		allowHorns = allow;
	}

	
	public void Drive()
	{
		//lets start the particle effect
		if(carParticle!=null)
		{
			carParticle.Play();
		}
		
		isDriving = true;
	}
	
	public void StopDriving()
	{
		if(carParticle!=null)
		{
			carParticle.Stop();
		}

		isDriving = false;
	}
	
	public void RotateCar(float rotation)
	{
	} 

 
}
