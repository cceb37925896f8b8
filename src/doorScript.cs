/*
 * Each MainFunction call flips the open flag, plays the matching sound and swings the door about y
 * over one second of scaled time.
 */
using UnityEngine;
using System.Collections;

public class doorScript : MonoBehaviour {

	public bool open;
	public float openAngle = 90;
	public AudioClip openSound;
	public AudioClip closeSound;
	
	public void MainFunction()
	{
		open = !open;
		StartCoroutine(openingFunction());
	}
	
	// Swings the door over one second, to openAngle when open and back to 0 when shut.
	public IEnumerator openingFunction()
	{
		float targetAngle = 0;
		if(open == true)
		{
			targetAngle = openAngle;
			audio.PlayOneShot(openSound);
		}
		if(open == false)
		{
			audio.PlayOneShot(closeSound);
		}
		
		Vector3 angles = transform.eulerAngles;
		float startAngle = angles.y;
		for(float t = 0; t < 1; t += Time.deltaTime)
		{
			// Lerp clamps t, and the loop stops once t reaches 1, so the last frame falls short of
			// the target and the lines after it set the angle exactly.
			angles.y = Mathf.Lerp(startAngle, targetAngle, t);
			transform.eulerAngles = angles;
			yield return null;
		}
		angles.y = targetAngle;
		transform.eulerAngles = angles;
	}
}
