/*
 * Each frame, a ray from the centre of the view reaches up to 3 units. A "Use" press while the
 * keypad is locked and not in error adds the digit of each button the ray hits and counts it. Once
 * the count reaches passwordDigits, the input is compared with password. A mismatch runs
 * falsePassword, which shows ERROR in red for one second and blocks presses. A match runs
 * truePassword, which unlocks and turns the screen green. On the next frame Update opens
 * doorToOpen through its doorScript, once only.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class keypadLockScript : MonoBehaviour {

	public bool locked = true;
	public GameObject screen;
	
	public string password;
	public int passwordDigits;
	
	public string currentInput;
	public int currentDigits;
	
	public GameObject[] keypadButtons;
	public GameObject doorToOpen;
	public AudioClip buttonPress;
	public AudioClip correctSound;
	public AudioClip incorrectSound;
	
	void Update ()
	{
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(.5f, .5f, 0));
		RaycastHit hit = new RaycastHit();
		
		// The screen copies currentInput every frame, so the "ERROR" text set by falsePassword
		// appears here too.
		screen.GetComponent<TextMesh>().text = currentInput;
		
		// alreadyDone stops the door's opening coroutine from being started again on every later
		// frame while the keypad stays unlocked.
		if(locked == false && alreadyDone == false)
		{
			alreadyDone = true;
			doorToOpen.GetComponent<doorScript>().open = true;
			StartCoroutine(doorToOpen.GetComponent<doorScript>().openingFunction());
		}
		
		
		//Wrong Password
		if(currentInput != password && currentDigits == passwordDigits)
		{
			// falsePassword sets currentDigits to 0 before its first yield, so this check fails on
			// the next frame and one coroutine runs per wrong entry. For example, with password
			// "123" and passwordDigits 3, the input "124" lands here.
			StartCoroutine(falsePassword());
		}
		//Right Password	
		if(currentInput == password && currentDigits == passwordDigits)
		{
			// currentDigits is set to 0 here, so this runs once; locked is then false, which
			// blocks further presses.
			truePassword();
		}
		
		
		if(Physics.Raycast(ray, out hit, 3) && Input.GetButtonDown("Use") && locked == true && error == false)
		{
			// Button at index i adds the digit i+1, so index 0 adds "1" and index 8 adds "9".
			if(keypadButtons[0].collider.Raycast(ray,out hit,3))
			{
				audio.PlayOneShot(buttonPress);
				currentDigits ++;
				currentInput = currentInput + "1";
			}
			if(keypadButtons[1].collider.Raycast(ray,out hit,3))
			{
				audio.PlayOneShot(buttonPress);
				currentDigits ++;
				currentInput = currentInput + "2";
			}
			if(keypadButtons[2].collider.Raycast(ray,out hit,3))
			{
				audio.PlayOneShot(buttonPress);
				currentDigits ++;
				currentInput = currentInput + "3";
			}
			if(keypadButtons[3].collider.Raycast(ray,out hit,3))
			{
				audio.PlayOneShot(buttonPress);
				currentDigits ++;
				currentInput = currentInput + "4";
			}
			if(keypadButtons[4].collider.Raycast(ray,out hit,3))
			{
				audio.PlayOneShot(buttonPress);
				currentDigits ++;
				currentInput = currentInput + "5";
			}
			if(keypadButtons[5].collider.Raycast(ray,out hit,3))
			{
				audio.PlayOneShot(buttonPress);
				currentDigits ++;
				currentInput = currentInput + "6";
			}
			if(keypadButtons[6].collider.Raycast(ray,out hit,3))
			{
				audio.PlayOneShot(buttonPress);
				currentDigits ++;
				currentInput = currentInput + "7";
			}
			if(keypadButtons[7].collider.Raycast(ray,out hit,3))
			{
				audio.PlayOneShot(buttonPress);
				currentDigits ++;
				currentInput = currentInput + "8";
			}
			if(keypadButtons[8].collider.Raycast(ray,out hit,3))
			{
				audio.PlayOneShot(buttonPress);
				currentDigits ++;
				currentInput = currentInput + "9";
			}
		}
	}
	
	/// <summary>
	/// True only during the one-second error display.
	/// </summary>
	bool error;
	
	public IEnumerator falsePassword()
	{
		//Set Screen to Red
		screen.renderer.material.color = Color.red;
		error = true;
		
		locked = true;
		currentDigits = 0;
		currentInput = "ERROR";
		audio.PlayOneShot(incorrectSound);
		yield return new WaitForSeconds(1);
		currentInput = "";
		error = false;
		screen.renderer.material.color = Color.white;
	}
	
	public void truePassword()
	{
		// The door is opened by Update on the next frame, not here.
		locked = false;
		currentDigits = 0;
		audio.PlayOneShot(correctSound);
		screen.renderer.material.color = Color.green;
	}
	
	bool alreadyDone;
}
