/*
 * Lets the player lower a dirt mound by looking at it from within 3 units and pressing Use, but
 * only while the shovel object is inactive. While the shovel is active, a prompt says something is
 * needed to dig.
 */
using UnityEngine;

public class undiggingTheDog : MonoBehaviour {

	public GameObject shovel;
	public GameObject dirt;
	public AudioClip diggingSound;
	
	public bool dig;
	
	public GUIStyle customGuiStyle;
	bool enter;
	
	
	void Update () {
		
	Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
	RaycastHit hit;

	
		
		// enter keeps its previous value when the ray hits nothing.
		if (Physics.Raycast(ray, out hit, 3))
		{
		 if ( hit.transform != null && hit.collider != null ){
		 
		   if (hit.transform.gameObject == dirt){enter = true;}else{enter = false;}

		}}
		
		
			if(Input.GetButtonDown ("Use")&&!shovel.active)
		{if(dirt.collider.Raycast (ray, out hit, 3))
		{
			if(enter == true){
		
		// dig is never reset, so every press from the first dig on plays the sound; ten presses
		// lower the dirt one unit.
		dig = true;
		
		audioFunction();
		
		
		// Each press lowers the dirt by 0.1 units.
		if(dig == true){
		
		     Vector3 pos = dirt.transform.position;
		     pos.y = dirt.transform.position.y - 0.1f;
		     dirt.transform.position = pos;
		     }
		
		}}}
	}
	
	void OnGUI ()
{
customGuiStyle.normal.textColor = Color.red;//change font color

//////////////////////////////////////////////////////////////////////////////GUI TEXT

if(enter == true  &&  !shovel.active)
{
GUI.Label (new Rect (Screen.width / 2 - 75 , Screen.height - 100 , 150 , 30) , "Press 'E' to dig" , customGuiStyle);}

if(enter == true  &&  shovel.active)
{
GUI.Label (new Rect (Screen.width / 2 - 75 , Screen.height - 100 , 150 , 30) , "You need something to dig." , customGuiStyle);}

}
	
	
	public void audioFunction(){
	if(dig == true){audio.PlayOneShot(diggingSound);}
	}


}
