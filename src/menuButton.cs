/*
 * Plays a sound on hover; a click plays a beep, waits 0.35 seconds, then quits or loads
 * levelToLoad.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class menuButton : MonoBehaviour {

	public string levelToLoad;
	public AudioClip soundhover;
	public AudioClip beep;
	public bool QuitButton;
	
	void OnMouseEnter()
	{
		audio.PlayOneShot(soundhover);
	}
	
	public IEnumerator OnMouseDown()
	{
		audio.PlayOneShot(beep);
		yield return new WaitForSeconds(0.35f);
		if(QuitButton)Application.Quit();
		else Application.LoadLevel (levelToLoad);
	}
}
