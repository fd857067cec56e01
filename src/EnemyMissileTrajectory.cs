using UnityEngine;

public class EnemyMissileTrajectory : MonoBehaviour 
{

	public GameObject explosion;
	public GameObject Target;
	// Use this for initialization
	void Start () 
	{
		Target=GameObject.Find("PlayerPlane");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// With no target the distance is float.MaxValue, so the missile thrusts straight instead
		// of homing.
		float distance= Target ? Vector3.Distance(Target.transform.position ,transform.position) : float.MaxValue;
		if (Target  && distance < 100f) 
		{
			
			Vector3 direction = Target.transform.position - transform.position;
			// Used both as a turn rate in radians and a move distance, so it is 10 per second for
			// each.
			float speed =10 * Time.deltaTime;
			// Rotate the forward vector towards the target direction by speed
			Vector3 newDirection = Vector3.RotateTowards (transform.forward, direction, speed, 0.0f );
			Debug.DrawRay (transform.position, newDirection, Color.red);
			// Calculate a rotation a step closer to the target and applies rotation to this object
			transform.rotation = Quaternion.LookRotation (newDirection);
			transform.position = Vector3.MoveTowards (transform.position, Target.transform.position, speed);	
		} 
		else 
		{
			// Beyond 100 units, push along the missile's own forward axis every frame.
			rigidbody.AddForce(transform.TransformDirection(Vector3.forward) * 10f);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		Debug.Log("colliding with "+other.collider.name);
		if (other.collider.tag == "Player")
		{
			GameObject blastObj = Instantiate(explosion ,other.collider.gameObject.transform.position,Quaternion.identity ) as GameObject;
			GameObject.Find("SoundManager").SendMessage("Play_Blast_Sound");
			// Each hit costs 5 health; GameController ends the game once health reaches 0.
			Constants.playerHealth -=5;
			Destroy(blastObj, 2);
			Destroy(gameObject);
		}
	}
}
