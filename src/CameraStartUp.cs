/*
 * Saves the shadow distance on start and loads the main menu, drawing a full-screen skinned box
 * meanwhile.
 */
using UnityEngine;

public class CameraStartUp : MonoBehaviour {
   
	public GUISkin splashSkin;
   

	void Start () {

       
		// The cast drops any fractional part of the distance.
		PlayerPrefs.SetInt ("Quality Settings", (int)QualitySettings.shadowDistance);
		LoadLevel ();

    	}



	void Update () {
	}

    	void OnGUI()
   	{
    		GUI.skin = splashSkin;
    		GUI.Box (new Rect (0, 0, Screen.width, Screen.height), string.Empty);
		
   	}


	public void LoadLevel(){

	
		Application.LoadLevel ("MainMenu");
	}



}
