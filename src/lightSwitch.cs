/*
 * When the player presses "Use" while aiming at the knob within 3 units, the light is switched on
 * or off, and a prompt is shown while the knob is aimed at. If requeirsFuse is set, isBroken
 * follows the static fuseboxScript.isFixed each frame.
 */
using UnityEngine;

[System.Serializable]
public class lightSwitch : MonoBehaviour {

	public GameObject knob;
	public bool requeirsFuse;
	public GameObject lightSource;
	public AudioClip openSound;
	public AudioClip closeSound;
	
	public bool isBroken;
	public bool open;
	public GUIStyle customGuiStyle;
	
	// Update is called once per frame
	void Update ()
	{
		if(requeirsFuse == true)
		{
			if(fuseboxScript.isFixed == false)
			{
				isBroken = true;
			}
			if(fuseboxScript.isFixed == true)
			{
				isBroken = false;
			}
		}
		
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(.5f, .5f, 0));
		RaycastHit hit = new RaycastHit();
		
		// While broken, the light's active state is left unchanged, but open still toggles, so the
		// latest setting applies once fixed.
		if(isBroken == false)
		{
			if(open == true)
			{
				lightSource.SetActive(true);
			}
			if(open == false)
			{
				lightSource.SetActive(false);
			}
		}
		
		// enter changes only when the ray hits something; if it hits nothing, enter keeps its last
		// value.
		if(Physics.Raycast(ray, out hit, 3))
		{
			if(hit.transform.gameObject == knob)
			{
				enter = true;
			}
			
			else enter = false;
		}
		
		if(Input.GetButtonDown("Use") && knob.collider.Raycast(ray, out hit, 3) && enter == true)
		{
			open = !open;
			audioFunction();
		}
		
		
		
	}
	
	private bool enter;
	
	void OnGUI()
	{
		customGuiStyle.normal.textColor = Color.red;
		
		// The label is centred horizontally, 100 pixels above the bottom of the screen.
		if(enter == true) GUI.Label( new Rect(Screen.width/2 - 75, Screen.height - 100, 150, 30), "Press  'E' " + " to " + " switch  the  lights", customGuiStyle);
	}
	
	public void audioFunction()
	{
		if(open)
		{
			animation.Play("LightSwitchOn");
			audio.PlayOneShot(openSound);
		}
		if(!open)
		{
			animation.Play("LightSwitchOff");
			audio.PlayOneShot(closeSound);
		}
	}
}
