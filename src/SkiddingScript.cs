using UnityEngine;

public class SkiddingScript : MonoBehaviour {


	public static float skidAt = 12; //sideways slip that starts a skid, set by MyCar

	private WheelCollider wheel;
	private Music myMusic;
	private bool skidding;



	void Start () {

		wheel = (WheelCollider)GetComponent (typeof(WheelCollider));
		myMusic = (Music)FindObjectOfType (typeof(Music));

	}



	void Update () {

		WheelHit hit;

		if (wheel.GetGroundHit (out hit) && Mathf.Abs (hit.sidewaysSlip) > skidAt) {

			//the skid sound plays once, at the skid's start
			if (!skidding)
				myMusic.SendMessage ("playSkiddingSound");
			skidding = true;

		}
		else
			skidding = false;

	}
}
