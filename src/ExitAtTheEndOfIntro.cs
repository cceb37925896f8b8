using UnityEngine;
using System.Collections;

public class ExitAtTheEndOfIntro : MonoBehaviour {

	public string levelName;//SET THE NAME OF THE LEVEL HERE TO LOAD
	
	void Start () {
		
		StartCoroutine(loadLevelAfterTime());
		
	}
	
	public IEnumerator loadLevelAfterTime(){
	
	
		// Loads the level named in levelName after ten seconds; the name must be in the build
		// settings.
		yield return new WaitForSeconds(10);
	
	
		Application.LoadLevel(levelName);
	
	}
	
		
}
