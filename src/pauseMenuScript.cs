/*
 * Toggles a pause menu with the Cancel button and freezes time while it is open. It also offers
 * scene loading, quitting, an advanced submenu and a shadow switch.
 */
using UnityEngine;

public class pauseMenuScript : MonoBehaviour {
	
	public bool opened;
	bool shadows;
	bool gameSounds;
	
	public GameObject pauseMenu;
	public GameObject advancedMenu;
	
	public GameObject ssaoText;
	public GameObject bloomText;
	public GameObject edgesText;
	public GameObject shadowsText;
	

	void Awake () {
	// timeScale persists across scene loads, so resetting it here lets a scene loaded from the
	// paused menu run.
	Time.timeScale = 1;
	

	}
	
	/// <summary>
	/// The pause key opens and closes the menu; time holds while it is open.
	/// </summary>
	void Update () {
	
		if(Input.GetButtonDown("Cancel")){
		
		opened = !opened;
		pauseMenu.SetActive(opened);
		
		if(opened == true){Time.timeScale = 0;}
		// Closing while the advanced submenu is showing hides it too.
		if(opened == false){advancedMenu.SetActive(false); Time.timeScale = 1;}
		}
	}
	
	public void LoadMenu () {
	
		Application.LoadLevel("menu");
	}
	
	public void ExitGame () {
	
		Application.Quit();
	
	}
	
	public void gotoAdvancedMenu () 	{
	
		pauseMenu.SetActive(false);
		advancedMenu.SetActive(true);
	
	}
	
	public void gotoPauseMenu () 	{
	
		pauseMenu.SetActive(true);
		advancedMenu.SetActive(false);
	
	}

	
	
	public void TurnShadows () {
		
		
		// shadows starts false, so the first call switches shadows on with a distance of 100.
		shadows = !shadows;
		
		if(shadows == true){
		QualitySettings.shadowDistance = 100;
		shadowsText.GetComponent<UnityEngine.UI.Text>().text= "SHADOWS : " + "ON" ;}
		
		if(shadows == false){
		QualitySettings.shadowDistance = 0;
		shadowsText.GetComponent<UnityEngine.UI.Text>().text= "SHADOWS : " + "OFF" ;}
	}
		
		
		
}
