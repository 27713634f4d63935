/*
 * While the static pause flag is set, this freezes time and draws a RESUME button; clicking it
 * unpauses, restores time and has Music readjust its sound.
 */
using UnityEngine;

public class PauseController : MonoBehaviour {


	public static bool showPauseMenu; //set by MyCar's pause button

	public GUISkin skin;
	private Music myMusic;



	void Start () {

		showPauseMenu = false;
		myMusic = (Music)FindObjectOfType (typeof(Music));

	}



	void OnGUI () {

		if (showPauseMenu) {

			//the race stands still
			Time.timeScale = 0;

			GUI.skin = skin;
			Matrix4x4 svMat = GUI.matrix;
			// The button's rect is in 1024 by 768 units, scaled to the real screen.
			GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / 1024f, Screen.height / 768f, 1));

			if (GUI.Button (new Rect (412, 340, 200, 60), "RESUME")) {
				showPauseMenu = false;
				Time.timeScale = 1;
				myMusic.SendMessage ("adjustCarFX");
			}

			GUI.matrix = svMat;

		}

	}
}
