/*
 * Keeps the cursor unlocked and visible, reapplying both settings every frame.
 */
using UnityEngine;

public class unlockCursor : MonoBehaviour {

	void Start () {

	Screen.lockCursor = false;
	Screen.showCursor = true;
	
	}
	
	void Update () {
	
	Screen.lockCursor = false;
	Screen.showCursor = true;
	
	}
}
