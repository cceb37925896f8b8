/*
 * Sends MainFunction to any Door-tagged object within 5 units at screen centre when Use is
 * pressed; objects without that method are ignored.
 */
using UnityEngine;

public class raycastScript : MonoBehaviour {

	void Update () {
		
		RaycastHit hit;
		float distance = 5;
		
		Ray fwd = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
		
		Debug.DrawRay (fwd.origin,  fwd.direction*distance, Color.green);
		
		if (Physics.Raycast (fwd, out hit, distance)) {

			
				if((hit.collider.gameObject.tag == "Door") && Input.GetButtonDown ("Use"))
				{
				
				hit.collider.SendMessage("MainFunction",SendMessageOptions.DontRequireReceiver);
				
				}

		}}
}
