/*
 * Shoves non-kinematic rigidbodies that the character controller runs into.
 */
using UnityEngine;

public class pushScript : MonoBehaviour {

	public float pushPower = 2f;

	public void OnControllerColliderHit (ControllerColliderHit hit) {
		
		Rigidbody body = hit.collider.attachedRigidbody;

		
		if(body == null || body.isKinematic) return;
		
		if(hit.moveDirection.y < -0.3f) return;
		

		
		Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
		
		// Replaces velocity outright: moving along (1,0,0) with power 2 gives (2,0,0).
		body.velocity = pushDir * pushPower;
		
	}

}
