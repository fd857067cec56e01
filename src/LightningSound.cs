using UnityEngine;

public class LightningSound : MonoBehaviour {

	public AudioClip LightningSound1;

	private bool isMusic = true;
	// Use this for initialization
	void Start () {

		// Music plays only when GAME_MUSIC is 1; an unset pref reads 0, so it starts muted.
		if(PlayerPrefs.GetInt(Constants.GAME_MUSIC)==1)
		{
			audio.Play();
			isMusic=true;
		}
		else
		{
			audio.Stop();
			isMusic=false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void Play_Lightning_Sound()
	{
		if (isMusic) 
		{
			audio.PlayOneShot(LightningSound1);	
		}
	}
}
