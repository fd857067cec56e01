using UnityEngine;

public class EnableCONTROLS : MonoBehaviour {



	public GameObject FireButton;
	// Use this for initialization
	void Start () {
		FireButton.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The fire button stays hidden and BirdController input stays off until the drone passes a
	/// TriggerControls volume.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		Debug.Log("In on collision "+other.collider.tag);
		if(other.collider.tag == "TriggerControls")
		{

			FireButton.SetActive(true);
			this.gameObject.GetComponent<BirdController>().EnableControls = true;

		}
	}
}
