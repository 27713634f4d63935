using UnityEngine;

public class Speedo : MonoBehaviour {

	public static bool game; //set by MyCar when the race is over

}
