using UnityEngine;

public class fpsMouseLook : MonoBehaviour {

	public float sensitivity = 5;
	
	// Turns from the angles the object already has, so turns made by other scripts stay.
	void Update ()
	{
		Vector3 angles = transform.eulerAngles;
		angles.y = angles.y + Input.GetAxis("Mouse X") * sensitivity;
		angles.x = angles.x - Input.GetAxis("Mouse Y") * sensitivity;
		transform.eulerAngles = angles;
	}
}
