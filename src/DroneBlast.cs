/*
 * Ends the run when the object carrying this script touches water, the player plane or, as a
 * trigger, an enemy fighter. Either path spawns the DestroyBlast effect, sends setBlast to
 * GameController and Play_Blast_Sound to SoundManager, sets player health to zero, turns off the
 * water scroller and the plane's control script, and destroys PlaneObj. Three seconds later a
 * coroutine stops scaled time.
 */
using UnityEngine;
using System.Collections;

public class DroneBlast : MonoBehaviour 
{
	Vector3 explosionPos;
	public GameObject DestroyBlast;
	public GameObject PlaneHead;
	public GameObject PlaneObj;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag == "water" || collider.gameObject.tag == "Plane" || collider.gameObject.tag == "EnemyFighter" )
		{

			explosionPos = collider.gameObject.transform.position;
			Instantiate(DestroyBlast , gameObject.transform.position , transform.rotation);
			GameObject.Find("GameController").SendMessage("setBlast");
			GameObject.Find("SoundManager").SendMessage("Play_Blast_Sound");

			// Zero health lets GameController's Update take its game-over branch, along with the
			// crash flag that setBlast sets.
			Constants.playerHealth = 0;
			GameObject.Find("InfiteWater").GetComponent<infiniteWater>().enabled = false;
			PlaneHead.GetComponent<BirdController>().enabled = false;
			Destroy(PlaneObj);
			// Only the trigger path also destroys the object it hit.
			Destroy(collider.gameObject);

			StartCoroutine(StopTime());


		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.tag == "water" || collision.collider.tag == "Plane")
		{
			
			explosionPos = collision.collider.gameObject.transform.position;
			Instantiate(DestroyBlast , gameObject.transform.position , transform.rotation);
			GameObject.Find("GameController").SendMessage("setBlast");
			GameObject.Find("SoundManager").SendMessage("Play_Blast_Sound");
			
			Constants.playerHealth = 0;
			GameObject.Find("InfiteWater").GetComponent<infiniteWater>().enabled = false;
			// Unlike the trigger path, this disables FlightScript rather than BirdController.
			PlaneHead.GetComponent<FlightScript>().enabled = false;
			Destroy(PlaneObj);
			
			StartCoroutine(StopTime());
			
			
		}

	}

	IEnumerator gameovercall()
	{
		yield return new WaitForSeconds(1.0f);
	}

		IEnumerator StopTime()
		{
			// WaitForSeconds counts scaled time, so this wait stalls whenever timeScale is already
			// 0.
			yield return new WaitForSeconds(3.0f);
		
			Time.timeScale = 0.0f;
		}
}
