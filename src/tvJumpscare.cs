/*
 * When the object named First Person Controller enters, the screen is shown on every entry, but
 * overlayShowup is sent only the first time.
 */
using UnityEngine;

public class tvJumpscare : MonoBehaviour {

	public GameObject screen;
	public float overlayIntensity;
	bool alreadyDone;
	
	void OnTriggerEnter (Collider other) {
		
		if(other.collider.name == "First Person Controller"){
		
		
		screen.SetActive(true);
		
		if(alreadyDone == false){
		other.SendMessage("overlayShowup",overlayIntensity,SendMessageOptions.DontRequireReceiver);}

		alreadyDone = true;
		}
}
}
