using UnityEngine;

public class Loading : MonoBehaviour {

	public static string levelName; //level opened behind the loading screen


	void Start () {

		Application.LoadLevel (levelName);

	}
}
