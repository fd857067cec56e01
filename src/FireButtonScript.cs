using UnityEngine;

public class FireButtonScript : MonoBehaviour 
{
	public Camera HUDCamera;
	public GameObject missile;
	public GameObject PlayerObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


		if (Input.touchCount > 0)
		{	Debug.Log("In touch count ");
			int count = Input.touchCount;
			// Only a touch's first frame fires, so a held touch fires once.
			for(int i = 0; i < count;i ++)
			{
				Vector3 missilePos;
				RaycastHit hit;
				Ray ray = HUDCamera.ScreenPointToRay(Input.GetTouch(i).position);

				if (Input.GetTouch(i).phase == TouchPhase.Began && Physics.Raycast(ray, out hit)) 
				{
					if(hit.collider.tag == "FireButton")
					{

						// Local offset (0, -4, 10): 4 units below and 10 ahead of the drone.
						missilePos =  new Vector3( 0f, -0.4f , 1.0f) * 10f;
						missilePos = PlayerObject.transform.TransformPoint(missilePos); 
						GameObject dropMissile=  Instantiate(missile , missilePos , transform.rotation) as GameObject;	
						Physics.IgnoreCollision(dropMissile.collider, collider);

					}
					
				}
			}
		}



	
	}

}
