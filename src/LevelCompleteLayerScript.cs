/*
 * On a left click or primary touch, casts a ray from the HUD camera through the pointer. Hits
 * tagged ContinueGame or HomeButton are forwarded by SendMessage to the GameController object.
 */
using UnityEngine;

public class LevelCompleteLayerScript : MonoBehaviour {

	public Camera HUDCamera;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		

		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			
			Ray ray = HUDCamera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit)) 
			{	Debug.Log("button hit tag " + hit.collider.tag);
				if(hit.collider.tag == "ContinueGame")
				{
					GameObject.Find("GameController").SendMessage("ContinueGame");
				}	
				if(hit.collider.tag == "HomeButton")
				{
					GameObject.Find("GameController").SendMessage("GoToMainMenu");
				}	
		

			}
		}

	}
}
