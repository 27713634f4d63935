using UnityEngine;

public class CarCamera : MonoBehaviour {

	public static bool gameRunning; //lets MyCar count down


	void Start () {

		gameRunning = true;

	}
}
