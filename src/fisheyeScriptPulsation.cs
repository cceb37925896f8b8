/*
 * Over about eleven seconds, alternately lowers (even steps) and raises (odd steps) the Fisheye
 * vertical strength by one frame's deltaTime.
 */
using UnityEngine;
using System.Collections;

public class fisheyeScriptPulsation : MonoBehaviour {
	
	void Start () {
		
		StartCoroutine(movingFisheye());
		
	}
	
	
	public IEnumerator movingFisheye(){
	
		for(int step = 0; step < 11; step++){
		
			float direction = (step % 2 == 0) ? -1 : 1;
			GetComponent<Fisheye>().strengthY = GetComponent<Fisheye>().strengthY + direction * Time.deltaTime;
			yield return new WaitForSeconds (1);
		
		}

	}
	
}
