using UnityEngine;

public class fuseboxScript : MonoBehaviour {

	static public bool isFixed;
	public AudioClip fixSound;
	
	// A newly loaded level starts with the fuse box broken.
	void Awake ()
	{
		isFixed = false;
	}
	
	void Update ()
	{
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(.5f, .5f, 0));
		RaycastHit hit = new RaycastHit();
		
		if(Input.GetButtonDown("Use") && collider.Raycast(ray, out hit, 3) && isFixed == false)
		{
			isFixed = true;
			audio.PlayOneShot(fixSound);
		}
	}
}
