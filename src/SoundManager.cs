/*
 * Plays the blast clip once through its own object's AudioSource.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	public AudioClip BlastSound;

	public void Play_Blast_Sound()
	{
		audio.PlayOneShot(BlastSound);
	}
}
