/*
 * Drives the player's fright effects: a screen overlay that Update fades every frame, a short
 * fisheye flash, heartbeat pitch and breathing. Coroutines push the overlay and pitch up and then
 * step them back down, and Update now and then starts an idle heartbeat event. All of them write
 * the same overlay flags and Heartbeat pitch, so when they overlap the last step to run decides
 * the value.
 */
using UnityEngine;
using System.Collections;

public class overlayHandler : MonoBehaviour {
	
	public GameObject screenObject;
	public GameObject messageInfoText;
	public GameObject secretRevealText;
	public AudioClip secretRevealSound;
	public AudioClip[] sounds;
	public AudioSource source;

	
	void Update () {
		
		// Fades at half a unit per second down to the 0.05 floor, so a 0.3 overlay takes about
		// half a second.
		if(screenObject.GetComponent<ScreenOverlay>().intensity > 0.05f){
		screenObject.GetComponent<ScreenOverlay>().intensity -= Time.deltaTime / 2;}
		
		////////////////////////////////////IDLE SOUNDS AND THINGS //////
		
		if(Random.Range(1,10000) < 2)
		{
		// Integer Random.Range excludes 10000, so only a roll of 1 passes, about one chance in
		// 9999 per frame.
		StartCoroutine(IdleHearbeatEvents());
		}
		
		
	}
	
	/// <summary>
	/// Shows the reveal text and overlay for three seconds while Update keeps fading the 0.3
	/// intensity.
	/// </summary>
	public IEnumerator revealSecret()
	{
		screenObject.GetComponent<ScreenOverlay>().enabled = true;
		screenObject.GetComponent<ScreenOverlay>().intensity = 0.3f;
		secretRevealText.SetActive(true);
		source.audio.PlayOneShot(secretRevealSound);
		yield return new WaitForSeconds(3);
		secretRevealText.SetActive(false);
		screenObject.GetComponent<ScreenOverlay>().enabled = false;
		
	}
	
	/////////////////////////////////////// SCARY HEARTBEAT STUFF FOR THE PLAYERS//////////////////////////
	
	public IEnumerator overlayShowup(float intensity)
	{
		screenObject.GetComponent<ScreenOverlay>().enabled = true;
		screenObject.GetComponent<Fisheye>().enabled = true;
		screenObject.GetComponent<ScreenOverlay>().intensity = intensity;
		GameObject.Find("Breathing").GetComponent<breathingScript>().HeavyBreathing();
		GameObject.Find("Heartbeat").audio.pitch = 1.6f;
		// The fisheye lasts one second, then the pitch falls from 1.6 to 1 in 0.1 steps, about
		// seven seconds in all.
		yield return new WaitForSeconds(1);
		screenObject.GetComponent<Fisheye>().enabled = false;
		yield return new WaitForSeconds(2);
		GameObject.Find("Heartbeat").audio.pitch = 1.5f;
		yield return new WaitForSeconds(1);
		GameObject.Find("Heartbeat").audio.pitch = 1.4f;
		yield return new WaitForSeconds(1);
		GameObject.Find("Heartbeat").audio.pitch = 1.3f;
		yield return new WaitForSeconds(1);
		GameObject.Find("Heartbeat").audio.pitch = 1.2f;
		yield return new WaitForSeconds(1);
		GameObject.Find("Heartbeat").audio.pitch = 1.1f;
		yield return new WaitForSeconds(1);
		GameObject.Find("Heartbeat").audio.pitch = 1;
		GameObject.Find("Breathing").GetComponent<breathingScript>().NormalBreathing();
		screenObject.GetComponent<ScreenOverlay>().enabled = false;
	}
			
	public IEnumerator overlayShowupSmall(float intensity)
	{
		screenObject.GetComponent<ScreenOverlay>().enabled = true;
		screenObject.GetComponent<ScreenOverlay>().intensity = intensity;
		screenObject.GetComponent<Fisheye>().enabled = true;
		yield return new WaitForSeconds(0.3f);
		screenObject.GetComponent<Fisheye>().enabled = false;
		GameObject.Find("Heartbeat").audio.pitch = 1.3f;
		yield return new WaitForSeconds(1);
		GameObject.Find("Heartbeat").audio.pitch = 1.2f;
		yield return new WaitForSeconds(1);
		GameObject.Find("Heartbeat").audio.pitch = 1.1f;
		yield return new WaitForSeconds(1);
		GameObject.Find("Heartbeat").audio.pitch = 1;
		screenObject.GetComponent<ScreenOverlay>().enabled = false;
	}
	
	public IEnumerator IdleHearbeatEvents()
	{
		// Needs at least one clip in sounds; the exclusive upper bound still lets every index be
		// picked.
		AudioClip clip = sounds[Random.Range(0, sounds.Length)];
		source.audio.PlayOneShot(clip);
		GameObject.Find("Heartbeat").audio.pitch = 1.2f;
		yield return new WaitForSeconds(1);
		GameObject.Find("Heartbeat").audio.pitch = 1.1f;
		yield return new WaitForSeconds(1);
		GameObject.Find("Heartbeat").audio.pitch = 1;
	}
}
