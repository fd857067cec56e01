/*
 * Fires a copy of the missile prefab each time a timer fires, but only while StartFiring is true.
 * StartFiring starts false and is never set here, so another component has to switch firing on.
 */
using UnityEngine;

public class EnemyFiringScript : MonoBehaviour 
{
	
	
	
	public GameObject prefab_timer;//Time object timer
	
	Timer EnemyFireTimer;
	
	
	private GameObject Target;
	private GameObject EnemyMissile;

	public bool StartFiring;
	public GameObject missile;
	
	// Use this for initialization
	void Start () 
	{
		StartFiring=false;
		EnemyFireTimer=CreateTimer(5.0f);
		EnemyFireTimer.StartTimer();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		if(StartFiring && EnemyFireTimer.Toggle()) 
		{
			EnemyMissile = Instantiate(missile , transform.position , transform.rotation) as GameObject;
			// Stops the new missile from hitting the enemy that launched it.
			Physics.IgnoreCollision(EnemyMissile.collider ,collider);
		}
	}
	
	
	
	
	/// <summary>
	/// Creates a new timer object from the prefab for each call and returns its Timer set to the
	/// given period.
	/// </summary>
	Timer CreateTimer(float delay_)
	{
		GameObject timer = Instantiate(prefab_timer, Vector3.zero, Quaternion.identity) as GameObject;
		Timer timerScript = timer.GetComponent<Timer>();
		timerScript.SetTimeDuration(delay_);
		return timerScript;
    }


}
