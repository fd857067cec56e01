using UnityEngine;

public class BirdController : FlightScript 
{
	public float speed = 10f;
	// Set by EnableCONTROLS once the drone passes a TriggerControls volume.
	public bool EnableControls = false;

	void Update () 
	{
		if (EnableControls)
		{
			// Tilt turns the nose sideways and up or down.
			transform.rotation = Quaternion.LookRotation(transform.forward + transform.TransformDirection(new Vector3(Input.acceleration.x, Input.acceleration.y, 0f)) * Time.deltaTime);
		}
		transform.position += transform.forward * speed * Time.deltaTime;
	}
}
