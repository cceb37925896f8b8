/*
 * Two methods each set the AudioSource clip to heavy or normal breathing and play it.
 */
using UnityEngine;

public class breathingScript : MonoBehaviour {

	public AudioClip heavyBreathing;
	public AudioClip normalBreathing;
	
	public void HeavyBreathing()
	{
		audio.clip = heavyBreathing;
		audio.Play();
	}
	
	public void NormalBreathing()
	{
		audio.clip = normalBreathing;
		audio.Play();
	}
}
