/*
 * Eases the CharacterController's height toward half its starting height while Crouch is held, and
 * back otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class CrouchHeight : MonoBehaviour
{
    private CharacterController charController;
    private Transform theTransform;
    private float charHeight;

    void Start()
    {
        theTransform = transform;
        charController = GetComponent<CharacterController>();
        charHeight = charController.height;
    }

    void Update()
    {
        float newHeight = charHeight;
        if (Input.GetButton("Crouch")) newHeight = charHeight * 0.5f;
 
        float oldHeight = charController.height;
        // Moves a fraction 5*deltaTime of the remaining gap each frame (about 0.083 at 60 fps), so
        // the height slows as it nears the target.
        charController.height = Mathf.Lerp(charController.height, newHeight, 5 * Time.deltaTime);

        Vector3 newPos = theTransform.position;
        // Shifts y by half the height change: shrinking from 2 to 1.9 lowers the object by 0.05.
        newPos.y = theTransform.position.y + (charController.height - oldHeight) / 2;

        theTransform.position = newPos;
    }

}
