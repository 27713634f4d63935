using UnityEngine;
using ChartboostSDK;

[System.Serializable]
public class FinishLineScript : MonoBehaviour {


	/// <summary>
	/// Static and reset by Start, so all instances share one set of counters.
	/// </summary>
	[System.NonSerialized]
	[UnityEngine.HideInInspector]
	public static int Laps; //player laps

	[System.NonSerialized]
	[UnityEngine.HideInInspector]
	public static int Car1Laps; //AI car 1 laps

	[System.NonSerialized]
	[UnityEngine.HideInInspector]
	public static int Car2Laps; //AI car 2 laps

	[System.NonSerialized]
	[UnityEngine.HideInInspector]
	public static int Car3Laps; //AI car 3 laps

	[System.NonSerialized]
	[UnityEngine.HideInInspector]
	public static int Car4Laps; //AI car 4 laps
	

	private MyCar controller;
	private AI_Script AICar;
	private AI_Script1 AICar2;
	private AI_Script2 AICar3;
	private AI_Script3 AICar4;



	void Start () {

		Laps = 0; //initial laps of player 
	
		Car1Laps = 0; //initial laps of AI car1

		Car2Laps = 0; //initial laps of AI car2

		Car3Laps = 0; //initial laps of AI car3

		Car4Laps = 0; //initial laps of AI car4

		// Finds one instance of each type. The tag pairing is EnemyCar with AI_Script, EnemyCarr
		// with AI_Script1, EnemyCar2 with AI_Script2 and EnemyCar3 with AI_Script3.
		controller = (MyCar)FindObjectOfType (typeof(MyCar));

		AICar = (AI_Script)FindObjectOfType (typeof(AI_Script));

		AICar2 = (AI_Script1)FindObjectOfType (typeof(AI_Script1));

		AICar3 = (AI_Script2)FindObjectOfType (typeof(AI_Script2));

		AICar4 = (AI_Script3)FindObjectOfType (typeof(AI_Script3));


	}



	void Update () {
	
	}



	void OnTriggerEnter (Collider col){


		//when player finishes lap
		if (col.gameObject.tag == "Player Car") {


			//when player car reaches the finish line, the check point state is reset
			StartScript.checkPoint = false;


			//if finish point is true then increase the laps by 1
			if (CheckPoint.finishPoint) {

				// Exact equality with NumberofLap, which is 0 when the key is unset, makes the ads
				// and StopCar fire once, on the final lap only.
				Laps++;


				//sending the current laps to MyCar script
				controller.SendMessage ("UpDateLap" , Laps);




				//when all laps are completed
				if (Laps == PlayerPrefs.GetInt ("NumberofLap")) {


					//ads call
					SendMessage ("ShowAds");


					//stopping car
					controller.SendMessage ("StopCar");


				}

			}



			//when player car is traveling in wrong direction on track
			if (controller.wrongWay == true) {


				// Evaluated again at every player crossing, so the position display follows the
				// current wrongWay state.
				controller.poistionDisplay = false;


			}


			//when player car goes in right directioin
			if (controller.wrongWay == false) {


				controller.poistionDisplay = true;


			}

		}




		//when AI car 1 is finishes lap
		if (col.gameObject.tag == "EnemyCar") {
			if (CheckPoint.Car1) {
			
			// Counting continues while the count is at most NumberofLap, so FinishTime is sent
			// once, when the count equals it.
			if (Car1Laps <= PlayerPrefs.GetInt ("NumberofLap")) {


					//increase laps of AI car 1
					Car1Laps = Car1Laps + 1;



						//all laps of AI car 1 are completed
						if (Car1Laps == PlayerPrefs.GetInt ("NumberofLap")) {


							//AI car 1 finished all laps
							AICar.SendMessage ("FinishTime");


						}
					
				
			}

		}

	}




		//when AI car 2 is finishes lap
		if (col.gameObject.tag == "EnemyCarr") {
			if (CheckPoint.Car2) {
			
			if (Car2Laps <= PlayerPrefs.GetInt ("NumberofLap")) {

				//increase laps of AI car 2
				Car2Laps = Car2Laps + 1;

						//all laps of AI car 2 are completed
						if (Car2Laps == PlayerPrefs.GetInt ("NumberofLap")) {


							//AI car 2 finished all laps
							AICar2.SendMessage ("FinishTime");
					
						}
				
		}

				}
		}





		//when AI car 3 is finishes lap
		if (col.gameObject.tag == "EnemyCar2") {
			if (CheckPoint.Car3) {
			if (Car3Laps <= PlayerPrefs.GetInt ("NumberofLap")) {


				//increase laps of AI car 3
				Car3Laps = Car3Laps + 1;



						//all laps of AI car 3 are completed
						if (Car3Laps == PlayerPrefs.GetInt ("NumberofLap")) {


							//AI car 3 finished all laps
							AICar3.SendMessage ("FinishTime");
					
						}
				
				
			}
		}
	}






		//when AI car 4 is finishes lap
		if (col.gameObject.tag == "EnemyCar3") {
			if (CheckPoint.Car4) {
			if (Car4Laps <= PlayerPrefs.GetInt ("NumberofLap")) {


				//increase laps of AI car 4
				Car4Laps = Car4Laps + 1;



						//all laps of AI car 4 are completed
						if (Car4Laps == PlayerPrefs.GetInt ("NumberofLap")) {


							//AI car 4 finished all laps
							AICar4.SendMessage ("FinishTime");
					
						}
				
				
			}
		}
	}
		
	}


	//ads on the last lap
	void ShowAds (){
		// Reached through SendMessage("ShowAds") on this GameObject when the player completes the
		// last lap.
		Chartboost.showInterstitial (CBLocation.Default);
	}
}
