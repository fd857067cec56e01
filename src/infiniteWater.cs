using UnityEngine;

public class infiniteWater : MonoBehaviour 
{
	GameObject Target;

	void Start () 
	{
		Target = GameObject.Find("PlayerPlane");
	}

	void Update () 
	{
		// Keeps the water under the drone at its own height, so it never ends.
		if (Target)
			transform.position = new Vector3(Target.transform.position.x, transform.position.y, Target.transform.position.z);
	}
}
