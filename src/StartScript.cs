using UnityEngine;

[System.Serializable]
public class StartScript : MonoBehaviour {


	[System.NonSerialized]
	public static bool checkPoint; //player car passed the mid-track trigger


	void Start () {

		//initail state is false
		checkPoint = false;

	}



	void OnTriggerEnter (Collider col){

		if (col.gameObject.tag == "Player Car") {
			checkPoint = true;
		}

	}
}
