/*
 * Lets the player toggle a radio by looking at its knob from within 3 units and pressing Use,
 * which plays the matching animation and clip. Unless the radio is broken, the audio object's
 * active state follows open every frame.
 */
using UnityEngine;

public class radioSwitch : MonoBehaviour {

	public GameObject knob;
	public GameObject audioSource;
	public AudioClip openSound;
	public AudioClip closeSound;
	
	public bool isBroken;
	
	public bool open = false;
	
	public GUIStyle customGuiStyle;
	bool enter;
	

void Update (){

Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));

RaycastHit hit;

if(isBroken == false){


if(open == true){audioSource.SetActive(true);}
if(open == false){audioSource.SetActive(false);}

}



// enter only changes when the ray hits something, so it keeps its last value when the ray hits
// nothing.
if (Physics.Raycast(ray, out hit, 3))
{
 if ( hit.transform != null && hit.collider != null ){
 
   if (hit.transform.gameObject == knob){enter = true;}
    else{enter = false;}

}}





// Requires a hit on the knob's own collider as well as enter.
if(Input.GetButtonDown ("Use")){ if(knob.collider.Raycast (ray, out hit, 3)){if (enter == true){
		
		open = !open;
		
		audioFunction();
		
		}}}
		
		
}

		
void OnGUI ()
{
customGuiStyle.normal.textColor = Color.red;//change font color

if(enter == true){

GUI.Label (new Rect (Screen.width / 2 - 75 , Screen.height - 100 , 150 , 30) , "Press  'E'  to  switch the radio" , customGuiStyle);

}
}


public void audioFunction(){
if(open == true){
animation.Play("radioSwitchOn");
audio.PlayOneShot(openSound);}

if(open == false){
animation.Play("radioSwitchOff");
audio.PlayOneShot(closeSound);}
}

}
