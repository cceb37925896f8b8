/*
 * Plays an opening camera sequence before the player gets control, then removes itself. The
 * cutscene branch disables digging, mouse look and pausing on the camera, then turns and shakes
 * it. It switches off both room lights along with activating the break sound object, and
 * re-enables those scripts about 7.5 seconds later. The skip branch only turns off the lights and
 * enables the controls.
 */
using UnityEngine;
using System.Collections;

public class startingCutscene : MonoBehaviour {

	public GameObject Flashlight;/////////THE CAMERA
	public GameObject roomLight;//////ROOM LIGHT NUMBER 1
	public GameObject roomLight2;////////ROOM LIGHT NUMBER 2
	public GameObject breakSound;////JUST AN EMPTY GAMEOBJECT THAT HAS THE SOUND COMPONENT ATTACHED
	
	public bool skipCutscene;//////////FOR DEBUGGING ONLY

	IEnumerator Start () {
		
		if(skipCutscene == false){

		
		
		Flashlight.GetComponent<undiggingTheDog>().enabled = false;
		Flashlight.GetComponent<fpsMouseLook>().enabled = false;
		
		// Pausing is off too, so the menu cannot open mid-sequence.
		Flashlight.GetComponent<pauseMenuScript>().enabled = false;
		
		
		iTween.LookFrom(Flashlight, iTween.Hash("y",1,"x", 90,"time", 0));
		

		yield return new WaitForSeconds(1);

		iTween.RotateTo(Flashlight, iTween.Hash("y",-30, "time", 2.5f, "easetype", iTween.EaseType.linear));
		


		yield return new WaitForSeconds(2.5f);
		
		roomLight.SetActive(false);
		roomLight2.SetActive(false);
		breakSound.SetActive(true);
		
		iTween.ShakePosition(Flashlight, iTween.Hash("amount",new Vector3(1,1,0), "time",1));

		
		yield return new WaitForSeconds(4);
		
		Flashlight.GetComponent<undiggingTheDog>().enabled = true;
		Flashlight.GetComponent<fpsMouseLook>().enabled = true;		
		Flashlight.GetComponent<pauseMenuScript>().enabled = true;
		
		
		// Removes only this component; the camera object stays.
		Destroy(this);
		
		
		///////////////IF YOU JUST WANT THE CUTSCENE to be skipped entirely////
		
	}else{
	
			roomLight.SetActive(false);
			roomLight2.SetActive(false);
			Flashlight.GetComponent<undiggingTheDog>().enabled = true;
			Flashlight.GetComponent<fpsMouseLook>().enabled = true;
			
	
			Flashlight.GetComponent<pauseMenuScript>().enabled = true;
			
			Destroy(this);
		
		}
		
	}
}
