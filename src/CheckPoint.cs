using UnityEngine;

[System.Serializable]
public class CheckPoint : MonoBehaviour {



	/// <summary>
	/// Static, so every CheckPoint instance shares these flags, and Start on any instance clears
	/// them for all.
	/// </summary>
	[System.NonSerialized]
	public static bool finishPoint; //lap completed
	[System.NonSerialized]
	public static bool Car1; //Enemy Car 1 lap completed
	[System.NonSerialized]
	public static bool Car2; //Enemy Car 2 lap completed
	[System.NonSerialized]
	public static bool Car3; //Enemy Car 3 lap completed
	[System.NonSerialized]
	public static bool Car4; //Enemy Car 4 lap completed


	void Start () {

		//initail state is false
		finishPoint = false;
		Car1 = false;
		Car2 = false;
		Car3 = false;
		Car4 = false;

	}



	void Update () {
		
	}



	void OnTriggerEnter (Collider col){

		//if player car is triggered then lap completed
		if (col.gameObject.tag == "Player Car" && StartScript.checkPoint) {
			// The player only counts while StartScript.checkPoint is set, and FinishLineScript
			// clears it at the finish line.
			finishPoint = true;
		}

		//if AI car 1 is triggered then lap completed
		if (col.gameObject.tag == "EnemyCar") {
			// Tags must match exactly, because FinishLineScript checks the same tag strings.
			Car1 = true;
		}

		//if AI car 2 is triggered then lap completed
		if (col.gameObject.tag == "EnemyCarr") {
			Car2 = true;
		}

		//if AI car 3 is triggered then lap completed
		if (col.gameObject.tag == "EnemyCar2") {
			Car3 = true;
		}

		//if AI car 4 is triggered then lap completed
		if (col.gameObject.tag == "EnemyCar3") {
			Car4 = true;
		}
		
	}

}
