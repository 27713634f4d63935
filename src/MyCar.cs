/*
 * Drives the player's car in a Unity race and draws its on-screen controls and results. Start
 * reads saved preferences (transmission, car number, track) to set engine torque, center of mass
 * and skid threshold, and it caches the music, sound and four AI scripts. Update runs a countdown
 * once CarCamera.gameRunning is set, then sets Go and each frame applies throttle, steering, drag
 * and gear shifts to the front WheelColliders while refreshing the race clock and position text.
 * OnGUI draws scaled touch buttons during the race and a results table once gameFinished is true.
 * StopCar must run first, because it fills positionArray and namesByTime, which the results screen
 * reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class MyCar : MonoBehaviour 
{	
	public WheelCollider FrontLeftWheel;											//Wheel Collider FrontLeftWheel stores Wheel Collider of front left wheel of GameObject.
	public WheelCollider FrontRightWheel; 											//Wheel Collider for front right wheel of GameObject.
	public WheelCollider RareLeftWheel; 											//Wheel Collider for Rare Left wheel of GameObject.
	public WheelCollider RareRightWheel;											//Wheel Collider for Rare Right wheel of GameObject.
	 
	 /// <summary>
	 /// Multiplier for front-wheel motor torque: 1 under automatic transmission or while the
	 /// throttle button is held, -1 while braking, 0 when the manual throttle is released.
	 /// </summary>
	 private float ThrottleInput;
	 public GameObject myCar;														//Refrence of the Car
	 /// <summary>
	 /// Start sets it false, the countdown sets it true, and both finish buttons clear it; OnGUI
	 /// draws race controls only while it is true.
	 /// </summary>
	 public static bool Go;															// Bool value to dertermine Start of car
	 
	 /// <summary>
	 /// Loaded from the "tranmission" preference; braking clears it, and releasing the brake
	 /// restores it only when that preference is 1.
	 /// </summary>
	 private bool Auto;																//Automatic transmission of car
	 private Music myMusic;															//Reference of Music Class
	
	 /// <summary>
	 /// Must hold at least one entry, because Update indexes it with CurrentGear and divides engine
	 /// torque by the selected ratio every frame.
	 /// </summary>
	 public float[] GearRatio;														//Gear Ratio
     private int CurrentGear;														//Set Current Gear
     public float EngineTorque = 3000.0f;											//Engine Torque
     /// <summary>
     /// ShiftGears keeps EngineRPM between this maximum and MinEngineRPM.
     /// </summary>
     private float MaxEngineRPM = 3000.0f;											//Store MAX Engine RPM
     private float MinEngineRPM = 1000.0f;											//Store MIN Engine RPM
     private float EngineRPM;														//Set Engine RPM
	
     private	int SteerFactor = 35;													//Steering factor of car
	
	 public TextMesh Text;															//Count Down
	 /// <summary>
	 /// Captured in Start; resetCar restores these angles while keeping the current heading.
	 /// </summary>
	 private float _originalRotX, _originalRotZ;									//Store Original Rotation of car
	 private float _originalPosX, _originalPosY, _originalPosZ;						//Store Original position of car
	
	 private int startTime = 0;														//Stores start time of race
	 /// <summary>
	 /// Whole countdown seconds. It stops at 5 once Go is set, and that value is subtracted from
	 /// the race clock in Update.
	 /// </summary>
	 private int time = 0;															//Stores offset from start time of race and present time of race
	
	public Font textFont2;
	
	private int min = 0;
	private int sec = 0;
	private	int fraction = 0;
	
	[HideInInspector]
	public	float timeCount = 0;
	public GUIText	timeCounter;													// stores time on GUI
	
	public GUIText LapCount;														//Display Check Lap Count
	public GUIText Alert;															//Alert, i.e, Wrong way!
	public GUIText speedKm;															//Display Speed
	private	int speedK;
	
	public GUIText CarPositionText;			
	
	private bool gameFinished = false;												//bool value to check game finish or not
	private bool isPause = false;
	
	private int brakeFactor = 1500;													//Break Factor
	public Material brakeLights;													// Break lights
	
	public Transform[] checkPointArray;												// Checkpoint Array
	/// <summary>
	/// Index into checkPointArray for the wrong-way test and the reset button, so it must stay
	/// inside that array's bounds.
	/// </summary>
	public static int currentCheckpoint = 0;										//Current Checkpoint occoured
	
	public static int	currentLap = 0;												//Check Current Lap Status
	
	public static Vector3 startPos;													//Store Starting position of game
	
	private checkPoints point;														//Refence of checkpoint Class
	/// <summary>
	/// Compared against the four AI carPosition values in DisplayCarPosition; a larger value ranks
	/// higher.
	/// </summary>
	public static int	carPositionIndicator = 0;									//Car Position Indicator
	
	/// <summary>
	/// On track 0, Update applies fixed drag when this equals 76 or 123.
	/// </summary>
	public static int	carPosition = 0;											//Car current position
	
	[HideInInspector]
	public	bool	wrongWay;														//Wrong Way bool
	
	[HideInInspector]
	public	bool	poistionDisplay = true;											//Position Display bool
	
	public	float	throttle;														//Throttle Value
	/// <summary>
	/// Set by OnCollisionStay when any wheel touches, cleared by OnCollisionExit; engine pitch and
	/// brake drag apply only while it is true.
	/// </summary>
	private	bool	hasWheelContact;												//Set Wheel Contact
	
	public Transform frontLeftWheel;
	public Transform frontRightWheel;
	public Transform backLeftWheel;
	public Transform backRightWheel;
	
	/// <summary>
	/// Holds five finish times: indexes 0 to 3 for the AI cars and 4 for the player. StopCar sorts
	/// them ascending, and the results screen reads them in that order.
	/// </summary>
	Array				 positionArray = new Array();
	/// <summary>
	/// Maps each boxed finish time to a display name. Hashtable matches boxed floats by value, so
	/// lookups still work after the array is sorted.
	/// </summary>
	Hashtable			 namesByTime = new Hashtable();
	/// <summary>
	/// Boxed copy of timeCount at the finish; after sorting, its position in positionArray gives
	/// the player's rank.
	/// </summary>
	object				 finishedTime;
	AI_Script 			 AICar;
	AI_Script1			 AICar2;
	AI_Script2			 AICar3;
	AI_Script3			 AICar4;
	MiniCameraScript	 miniCamera;
	
	public	static bool	 gamePause;
	
	/// <summary>
	/// Per-track constant from Start; StopCar subtracts an unfinished AI's position from it to
	/// estimate that car's time.
	/// </summary>
	float				checkNumber;
	
	public	float distanceTravelled; 										//Calculate Travel Distance
	
	/// <summary>
	/// Reference layout resolution; OnGUI scales every rectangle from 1024x768 to the real screen.
	/// </summary>
	private float		originalWidth = 1024.0f;
	private float       originalHeight = 768.0f;
	private Vector3   scale;
	
	public GUISkin		skin;
	public GUISkin 		resetSkin;
	public GUISkin		brakeSkin;
	public GUISkin		pauseSkin;
	public GUISkin		finishSkin;
	public GUISkin		trophySkin;
	private	bool		showTrophy = false;
	
	Array				opponentPositions = new Array();
	private bool		displayCarPosition;
	private FXSound		myFxSound;
	
	void Start ()
	{

		// The scene must contain a Music object, because the SendMessage calls below use it
		// directly.
		myFxSound = (FXSound)FindObjectOfType(typeof(FXSound));
		showTrophy = false;
		
		// A missing key reads as 0, which selects manual throttle; any other value selects
		// automatic.
		if(PlayerPrefs.GetInt("tranmission") == 0)
			Auto = false;
		else Auto = true;
		
		myMusic = (Music) FindObjectOfType(typeof(Music));
		
		myMusic.SendMessage("gamePlaySound");
		myMusic.SendMessage("playCarSound");
		
		Go = false;
		displayCarPosition = true;
		
		Resources.UnloadUnusedAssets();
		
		gamePause = false;
		
		// Cars 3 to 5 skid from 15, the rest from 12. OnGUI later drops this to 0 while braking
		// fast and sets it to 12 when the brake is released.
		if (PlayerPrefs.GetInt("CarNumber") == 3 || PlayerPrefs.GetInt("CarNumber") == 4 || PlayerPrefs.GetInt("CarNumber") == 5)
			SkiddingScript.skidAt = 15;
		else
		SkiddingScript.skidAt = 12;
		
		setCenterOfMass();
		// Hides the loading spinner that IEnumerator() shows before loading a scene.
		Handheld.StopActivityIndicator();
		
		// These statics are not cleared when a scene reloads, so they are reset here for each
		// race.
		currentLap = 0;
		currentCheckpoint = 0;
		
		carPositionIndicator = 0;
		
		_originalRotX = this.transform.eulerAngles.x;
		_originalRotZ = this.transform.eulerAngles.z;
		_originalPosX = this.transform.position.x;
		_originalPosY = this.transform.position.y;
		_originalPosZ = this.transform.position.z;
		
		// Truncated to whole seconds; Update keeps moving it forward until the race starts
		// running.
		startTime = (int)Time.time;
		
		startPos = this.transform.position;
	
		AICar = (AI_Script) FindObjectOfType(typeof(AI_Script));
		AICar2 = (AI_Script1) FindObjectOfType(typeof(AI_Script1));
		AICar3 = (AI_Script2) FindObjectOfType(typeof(AI_Script2));
		AICar4 = (AI_Script3) FindObjectOfType(typeof(AI_Script3));
		miniCamera = (MiniCameraScript) FindObjectOfType(typeof(MiniCameraScript));
		
		SteerFactor = 35;
		
		// Car numbers outside 0 to 5 keep the inspector or default torque.
		int carNumber = PlayerPrefs.GetInt("CarNumber");
		
		if (carNumber == 0)
		{
			EngineTorque = 400f;
		}
		else if(carNumber == 1)
		{
			EngineTorque = 400f;
		}
		else if(carNumber == 2)
		{
			EngineTorque = 400f;
		}
		else if(carNumber == 3)
		{
			EngineTorque = 550f;
		}
		else if(carNumber == 4)
		{
			if(PlayerPrefs.GetInt("SelectedTrack") == 1)
				EngineTorque = 800f;
			else
				EngineTorque = 900f;
		}
		else if(carNumber == 5)
		{
			EngineTorque = 650f;
		}
		
		brakeFactor = 1500;
		
		// Tracks other than 0 and 1 use the last value.
		if(PlayerPrefs.GetInt("SelectedTrack") == 0)
			checkNumber = 124.2f;
		
		else if(PlayerPrefs.GetInt("SelectedTrack") == 1)
			checkNumber = 225.2f;
			
		else checkNumber = 310.2f;
	
		myMusic.SendMessage("adjustVolume");	
		
		// A missing quality preference gives a shadow distance of 0.
		QualitySettings.shadowDistance = PlayerPrefs.GetInt("Quality Settings");
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		// Until the camera flags the race as running, startTime follows the clock, so the
		// countdown begins at 0 when it does.
		if(!CarCamera.gameRunning)
		{
			startTime = (int)Time.time;
		}
		else
		{
			if (Go == false)
			{
				// Shows 0 to 3, then "Go!" at 4, and clears at 5 while setting Go. Because time is
				// an int, each value holds for a full second.
				time = (int)(Time.time - startTime);
				Text.text = time.ToString();
				
				if(time == 4)
					Text.text = "Go!";
				if(time == 5)
				{
					Text.text = string.Empty;
					Go = true;
					Music.car_SoundPitch = 0;
					myMusic.SendMessage("adjustCarFX");
				}
			}
			// This is not an else, so driving starts in the same frame that Go turns true.
			if (Go == true)
			{
				// Only automatic mode sets throttle here; in manual mode OnGUI's throttle button
				// sets it.
				if (Auto == true)
					ThrottleInput = 1.0f;
				
				if(gameFinished == false)
				{
					// A negative dot product means the car faces more than 90 degrees away from
					// the current checkpoint's forward direction.
					if(Vector3.Dot(checkPointArray[currentCheckpoint].transform.forward, myCar.transform.forward) < 0)
					{
						wrongWay = true;
						Alert.text = "Wrong Way";
					}
					else
					{
						wrongWay = false;
						Alert.text = string.Empty;
					}
				}
				// Subtracting the frozen countdown makes the clock start at zero. Example:
				// startTime 10 and Go at Time.time 15 gives time 5, so timeCount = 15 - 5 - 10 =
				// 0.
				timeCount = Time.time - time - startTime;
				
				// Example: timeCount 75.5 gives min 1, sec 15 and fraction 50, displayed as
				// "01:15:50".
				min = (int)(timeCount / 60f);
			  	sec = (int)(timeCount % 60f);
			   	fraction = (int)((timeCount * 100) % 100f);
			   	
			   	if(gameFinished == false)
			   	{
				    timeCounter.text = string.Format("{0:00}:{1:00}:{2:00}", min, sec, fraction);
					DisplayCarPosition();
				}
				else
					timeCounter.text = string.Empty;
				
				Vector3 v = Vector3.zero;
				// Tilt becomes a steering value. Example: acceleration.x 0.5 at 60 fps gives 0.5 *
				// 40 * 0.0167 / 2 ≈ 0.167, so the steer angle is about 35 * 0.167 ≈ 5.8 degrees.
				v.x = Input.acceleration.x * 40 * Time.deltaTime / 2;
				
				// Drag grows with speed, for example 50 m/s gives 0.2; the track-0 block below can
				// replace it.
				rigidbody.drag = rigidbody.velocity.magnitude/250;
				
				// Averages the two front wheel rpm values and scales by the current ratio.
				// ShiftGears reads the result in the same frame.
				EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm)/2 * GearRatio[CurrentGear];
				ShiftGears();
				
				if(hasWheelContact == true)
				{
				    // Example: EngineRPM 1500 gives a pitch of 1500 / 3000 + 0.25 = 0.75.
				    Music.car_SoundPitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 0.25f;
				    
					myMusic.SendMessage("adjustPitch");
			   	}
			   	
				if(Music.car_SoundPitch > 4.0f)
					Music.car_SoundPitch =4.0f;
				FrontLeftWheel.motorTorque = ((EngineTorque /GearRatio[CurrentGear])* 0.95f);
				FrontRightWheel.motorTorque = ((EngineTorque /GearRatio[CurrentGear]) * 0.95f);
				// Above 10 m/s, tilt steering updates only while |v.x| is under 0.15, so a larger
				// tilt keeps the last angle; below 10 m/s every tilt applies.
				if(rigidbody.velocity.magnitude > 10)
				{
					if(!(v.x >= (0.15f) || v.x <= (-0.15f)))
					{
						FrontLeftWheel.steerAngle = SteerFactor * v.x;
						FrontRightWheel.steerAngle = SteerFactor * v.x;
					}
				}
				else 
				{
					FrontLeftWheel.steerAngle = SteerFactor * v.x;
					FrontRightWheel.steerAngle = SteerFactor * v.x;
				}
				// Final drive torque is engine torque divided by gear ratio times ThrottleInput.
				// Example: 400 / 2 * 1 = 200, and it turns negative while braking.
				FrontLeftWheel.motorTorque = ((EngineTorque /GearRatio[CurrentGear]) * ThrottleInput);
				FrontRightWheel.motorTorque = ((EngineTorque /GearRatio[CurrentGear]) * ThrottleInput);
				
				// On non-mobile platforms the Horizontal axis replaces tilt steering with a range
				// of ±15 degrees until the race finishes.
				if(gameFinished == false)
				if(!(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
				{
					FrontLeftWheel.steerAngle = (15 * Input.GetAxis("Horizontal"));
					FrontRightWheel.steerAngle = (15 * Input.GetAxis("Horizontal"));
				}
				
				if(PlayerPrefs.GetInt("SelectedTrack") == 0)
				{
					if(carPosition == 76)
			  	 	{
			  	 		if(rigidbody.velocity.magnitude > 40.0f)
			   	 			rigidbody.drag = 1.4f;
			   	 		else rigidbody.drag = 0.4f;
			   	 	}
			   	 	else
			   	 	if(carPosition == 123)
			  	 	{
			  	 		if(rigidbody.velocity.magnitude > 30.0f)
			   	 			rigidbody.drag = 1.4f;
			   	 		else rigidbody.drag = 0.4f;
			   	 	}
			   	 	else
			  	 	{
			   	 		rigidbody.drag = rigidbody.velocity.magnitude/250;
			   	 	}
			   	 }	
			   	 
			   	// StopCar clears displayCarPosition, after which the position text stays blank.
			   	if(!displayCarPosition)
			   		CarPositionText.text = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Runs only when EngineRPM leaves the min to max band, and it tests only the front-left
	/// wheel's rpm. An upshift takes the lowest index whose ratio keeps rpm under the max; a
	/// downshift takes the highest index that keeps it above the min; if none fits, the gear is
	/// kept. Example: ratios {4,2,1} at 800 wheel rpm in gear 0 give 3200, at or above 3000, so the
	/// scan rejects 800*4 and picks index 1 (1600).
	/// </summary>
	public virtual void ShiftGears() 
	{
	     //If the engine is at MAX then upshift gears     
	     if (EngineRPM >= MaxEngineRPM) 
     	 {
     	 	int gearCount = CurrentGear;
	         for (int i = 0; i < GearRatio.Length; i++) 
	         {
	             if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM )
	             {
	                 gearCount = i;
	                 break;
	             }
	         }
	         
	         CurrentGear = gearCount;
	     }
	     
	     //if the engine is at min the downshift gears
	     if (EngineRPM <= MinEngineRPM)
	     {
	     	int gearCount = CurrentGear;
	         for (int i=(GearRatio.Length - 1); i >= 0; i--) 
	         {
	             if (FrontLeftWheel.rpm * GearRatio[i] > MinEngineRPM )
	             {
	                 gearCount = i;
	                 break;
	             }
	         }
	         
	         CurrentGear= gearCount;
	     }
	}

	void OnGUI()
	{
		// Example: a 2048x1536 screen gives scale (2, 2, 1), so every layout rectangle doubles.
		scale.x = Screen.width/originalWidth; // calculate hor scale
	    scale.y = Screen.height/originalHeight; // calculate vert scale
	    scale.z = 1;
	    // Restored at the end so that GUI drawn by other scripts is not scaled.
	    var svMat = GUI.matrix; // save current matrix
	    // substitute matrix - only scale is altered from standard
	    GUI.skin = skin;
	    GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		// Draws only after the countdown and while the pause menu is hidden; audio is unpaused
		// every frame here.
		if(Go && !PauseController.showPauseMenu)
		{
			AudioListener.pause = false;
			if(gameFinished == false)
			{
				GUI.Box(new Rect(scale.x + 1, scale.y, originalWidth, originalHeight), string.Empty);
				
				// The else pairs with the RepeatButton check. Releasing the button sets throttle
				// to 0, while in automatic mode neither branch runs and Update's value of 1
				// stands.
				if(PlayerPrefs.GetInt("tranmission") == 0)
	   			if(GUI.RepeatButton(new Rect(scale.x + 885, scale.y + 570, 95, 173), string.Empty))
				{
					if(gameFinished == false && gamePause == false)
						ThrottleInput = 1f;
				}
		   		else ThrottleInput = 0;
	   		
	   			GUI.skin = pauseSkin;
	   			// RepeatButton returns true every frame it is held; the gamePause check stops a
	   			// repeated pause.
	   			if(GUI.RepeatButton(new Rect(scale.x + -1, scale.y + 450, 64, 64), string.Empty))
	   			{
	   				if(gamePause == false)
	   				{
	   					myFxSound.SendMessage("buttonPressed_Menu");
	   					myMusic.SendMessage("adjustVolume");
	   					Music.car_SoundPitch = 0;
	   					PauseController.showPauseMenu = true;
	   				}
				}
				
				GUI.skin = brakeSkin;
	   			// While held, the brake turns on the lights, switches off automatic mode and
	   			// reverses throttle. Above 15 m/s with a wheel touching, it also sets skidAt to 0
	   			// and drag to 4.
	   			if(GUI.RepeatButton(new Rect(scale.x + 35, scale.y + 600, 95, 139), string.Empty))
	   			{
		   			if(gameFinished == false && gamePause == false)
					{
						brakeLights.SetFloat("_Intensity", 1.0f);
						Auto = false;
						
						ThrottleInput = -1f;
						if(hasWheelContact == true)
						{
							if(Go == true)
	   						if(rigidbody.velocity.magnitude > 15.0f)
	   						{
	   							SkiddingScript.skidAt = 0;
	   						    rigidbody.drag = 4;
	   						}
	   					}
	   				}
				}
				else
				{
						// Runs every frame the brake is not held, so lights, skid threshold and
						// automatic mode are reapplied continuously.
						brakeLights.SetFloat("_Intensity", 0f);
						SkiddingScript.skidAt = 12;
						
						if(PlayerPrefs.GetInt("tranmission") == 1)
						Auto = true;
					}
				GUI.skin = resetSkin;
	   			if(GUI.Button(new Rect(scale.x + 960, scale.y + 450, 64, 64), string.Empty))
	   			{
	   					// The quaternion's z and x parts are zeroed in two steps, the car is
	   					// lifted 0.1 units, and MoveRotation then aligns it with the current
	   					// checkpoint at the next physics step.
	   					Quaternion rot = this.transform.rotation;
	   					rot.z = 0;
	   					this.transform.rotation = rot;
	   					rot = this.transform.rotation;
	   					rot.x = 0;
	   					this.transform.rotation = rot;
	   					this.transform.Translate(0,0.1f,0);
	   					rigidbody.MoveRotation(checkPointArray[currentCheckpoint].transform.rotation);
	   			}
	   			
	   			// These rectangles carry no scale offset, but the GUI matrix still scales them.
	   			GUI.Label(new Rect(100,42,20, 50), LapCount.text);
	   			GUI.Label(new Rect(110, 42, 20, 50), ("/"+PlayerPrefs.GetInt("NumberofLap")));
	   		
   				GUI.Label(new Rect(920,42,100,50), timeCounter.text);
				GUI.Label(new Rect(100,95,100,50), CarPositionText.text);

				GUIStyle style = new GUIStyle();
				
				style.font = textFont2;
	          	style.normal.textColor = Color.white;
	          	GUI.Label(new Rect(915, 120, 10, 200), speedKm.text, style);
		  }
		  else
		  {
		  	 // Results branch, which runs every OnGUI call after StopCar sets gameFinished: the AI
		  	 // cars are told to stop each time.
		  	 myMusic.SendMessage("adjustVolume");
		  	 AICar.stopCar();
		  	 AICar2.stopCar();
		  	 AICar3.stopCar();
		  	 AICar4.stopCar();
		  	 Speedo.game = true;
		  	 GUI.skin = resetSkin;
		  	 
		  	 GUI.Box(new Rect(0, 0, originalWidth, originalHeight), string.Empty);
		  	 GUI.skin = finishSkin;
		  	 
		  	 
		  	 // Sets the unlock flag, clears the running flags and reloads the current scene.
		  	 if(GUI.Button(new Rect(scale.x + 200, scale.y + 600, 180, 55), "REPLAY"))
		  	 {
		  		unlockTracks();
		  		CarCamera.gameRunning = false;
		  		Go = false;
			  	Application.LoadLevel(Application.loadedLevel);
		  	 }
		  	 if(GUI.Button(new Rect(scale.x + 200, scale.y + 680, 180, 55), "MAIN MENU"))
		  	 {
		  	 	unlockTracks();
				CarCamera.gameRunning = false;
				Go = false;
				myMusic.SendMessage("menuSound");
				// The loading scene reads Loading.levelName to decide which level to open next.
				Loading.levelName = "MainMenu"; 
		  		Application.LoadLevel("Loading");
		    }
		  	 GUI.skin = brakeSkin;
		  	 
		  	 
		  	// Rows follow the sorted times, so row one is the fastest finisher; StopCar fills both
		  	// collections before gameFinished turns true.
		  	GUI.Label(new Rect(120,192, 500, 200), namesByTime[positionArray[0]].ToString());
			GUI.Label(new Rect(120,257, 500, 200), namesByTime[positionArray[1]].ToString());
    		GUI.Label(new Rect(120,326, 500, 200), namesByTime[positionArray[2]].ToString());
    		GUI.Label(new Rect(120,393, 500, 200), namesByTime[positionArray[3]].ToString());
    		GUI.Label(new Rect(120,458, 500, 200), namesByTime[positionArray[4]].ToString());
		  	
			// Each finish time is formatted the same way as the race clock.
			float timeNew = (float)positionArray[0];
		   	var min = (int)(timeNew / 60f);
		   	var sec = (int)(timeNew % 60f);
		   	var fraction = (int)((timeNew * 100) % 100f);
		   	
		   	GUI.Label(new Rect(420,192, 500, 200), string.Format("{0:00}:{1:00}:{2:00}", min, sec, fraction));
		   	
		  	timeNew = (float)positionArray[1];
		   	min = (int)(timeNew / 60f);
		   	sec = (int)(timeNew % 60f);
		   	fraction = (int)((timeNew * 100) % 100f);
		   	
		   	GUI.Label(new Rect(420,257, 500, 200), string.Format("{0:00}:{1:00}:{2:00}", min, sec, fraction));
		   	
		   	
		    timeNew = (float)positionArray[2];
		   	min = (int)(timeNew / 60f);
		   	sec = (int)(timeNew % 60f);
		   	fraction = (int)((timeNew * 100) % 100f);
		   
		   	GUI.Label(new Rect(420,326, 500, 200), string.Format("{0:00}:{1:00}:{2:00}", min, sec, fraction));
		   
		      timeNew = (float)positionArray[3];
		   	min = (int)(timeNew / 60f);
		   	sec = (int)(timeNew % 60f);
		   	fraction = (int)((timeNew * 100) % 100f);
		   	
		   	GUI.Label(new Rect(420,393, 500, 200), string.Format("{0:00}:{1:00}:{2:00}", min, sec, fraction));
		   	
		   	 timeNew = (float)positionArray[4];
		   	min = (int)(timeNew / 60f);
		   	sec = (int)(timeNew % 60f);
		   	fraction = (int)((timeNew * 100) % 100f);
		   	
		   	GUI.Label(new Rect(420,458, 500, 200), string.Format("{0:00}:{1:00}:{2:00}", min, sec, fraction));
		   
		   LapCount.text = string.Empty;
		   Alert.text = string.Empty; 
		   CarPositionText.text = string.Empty;
		  	 GUI.skin = trophySkin;
		  	 
		  	 // showTrophy is set only when the player placed first.
		  	 if(showTrophy == true)
		  	 GUI.Box(new Rect(scale.x + 700, scale.y + 456, 197, 256), string.Empty);
		   
		   // The message shows while the next track's flag is still 0, which holds until one of
		   // the buttons calls unlockTracks.
		   if(PlayerPrefs.GetInt("SelectedTrack") == 0)
		   if(PlayerPrefs.GetInt("2ndTrack") == 0)
		   GUI.Label(new Rect(scale.x + 600, scale.y + 256, 500, 256), "Desert Track is UnLocked");
		   
		   if(PlayerPrefs.GetInt("SelectedTrack") == 1)
		   if(PlayerPrefs.GetInt("3rdTrack") == 0)
		   GUI.Label(new Rect(scale.x + 600, scale.y + 256, 500, 256), "City Track is UnLocked");
		  }	
		}
		 // restore matrix before returning
	    GUI.matrix = svMat;
	}
	
	/// <summary>
	/// After five seconds, if the rotation quaternion's z part is outside ±0.1, restores the saved
	/// x and z angles and keeps the current heading.
	/// </summary>
	public virtual IEnumerator resetCar()
	{
		yield return new WaitForSeconds(5);
		if(myCar.rigidbody.rotation.z > 0.1f || myCar.rigidbody.rotation.z < -0.1f)
			this.transform.rotation = Quaternion.Euler(new Vector3(_originalRotX, this.transform.eulerAngles.y, _originalRotZ));
	}
	
	/// <summary>
	/// Records the player's finish and builds the results. A finished AI uses its RaceFinishTime,
	/// raised by 0.05 to 0.08 when it equals the player's or a later AI's time, since Hashtable.Add
	/// throws on a duplicate key. An unfinished AI gets an estimate: with timeCount 90, checkNumber
	/// 124.2 and position 100, the result is 90 + 24.2 + 0.01 = 114.21.
	/// </summary>
	public virtual IEnumerator StopCar()
	{
		displayCarPosition = false;
		carPositionIndicator = 0;
		
		finishedTime = timeCount;
		
		poistionDisplay = false;
		
		if(AI_Script.RaceFinishTime != 0)
		{
			if(AI_Script.RaceFinishTime == (float)finishedTime || AI_Script.RaceFinishTime == AI_Script1.RaceFinishTime || AI_Script.RaceFinishTime == AI_Script2.RaceFinishTime || AI_Script.RaceFinishTime == AI_Script3.RaceFinishTime)
				AI_Script.RaceFinishTime += 0.05f;
		
		    positionArray[0] = AI_Script.RaceFinishTime;
		}
		else
			positionArray[0] = timeCount + ((checkNumber - AI_Script.position) + 0.01f);
		
		if(AI_Script1.RaceFinishTime != 0)
		{
		    if(AI_Script1.RaceFinishTime == (float)finishedTime || AI_Script1.RaceFinishTime == AI_Script2.RaceFinishTime || AI_Script1.RaceFinishTime == AI_Script3.RaceFinishTime)
			AI_Script1.RaceFinishTime += 0.06f;
		
		    positionArray[1] = AI_Script1.RaceFinishTime;
		}
		else
			positionArray[1] = timeCount + ((checkNumber - AI_Script1.position) + 0.02f);
		
		if(AI_Script2.RaceFinishTime != 0)
		{
		   if(AI_Script2.RaceFinishTime == (float)finishedTime || AI_Script2.RaceFinishTime == AI_Script3.RaceFinishTime)
			AI_Script2.RaceFinishTime += 0.07f;
		
		   positionArray[2] = AI_Script2.RaceFinishTime;
		}
		else
			positionArray[2] = timeCount + ((checkNumber - AI_Script2.position) + 0.03f);
		
		if(AI_Script3.RaceFinishTime != 0)
		{
			if(AI_Script3.RaceFinishTime == (float)finishedTime)
			AI_Script3.RaceFinishTime += 0.08f;
		
			positionArray[3] = AI_Script3.RaceFinishTime;
		}
		else
			positionArray[3] = timeCount + ((checkNumber - AI_Script3.position) + 0.04f);
		
		positionArray[4] = finishedTime;
		
		
		// Each boxed time is added with its display name so the results rows can look names up
		// after sorting.
		namesByTime.Add(positionArray[4], "Player");
		
		namesByTime.Add(positionArray[0], "Alex");
		namesByTime.Add(positionArray[1], "Sam");
		namesByTime.Add(positionArray[2], "Jordan");
		namesByTime.Add(positionArray[3], "Casey");
		
		// Ascending sort, which puts the winning time at index 0.
		positionArray.sort();
		
		// This local force opposes velocity. After two seconds the car is stopped and gameFinished
		// switches OnGUI to the results screen.
		int brakeFactor = 10000;
		rigidbody.AddForce(-brakeFactor * rigidbody.velocity);
		yield return new WaitForSeconds(2);
		
		gameFinished = true;
		
		rigidbody.velocity = Vector3.zero;
		
		// Rank comes from where the player's boxed time ended up: 1500 coins and one more win for
		// first, 700 for second, 500 for third, 200 otherwise.
		if(finishedTime.Equals(positionArray[0]))
		{
			int raceWin = PlayerPrefs.GetInt("Race Wins");
			raceWin++;
			
			// Preference keys match by exact string, so the stored total is read and written under
			// this spelling.
			PlayerPrefs.SetInt("Toatal Coins", ((PlayerPrefs.GetInt("Toatal Coins")) + 1500));
			
			showTrophy = true;
			
			PlayerPrefs.SetInt("Race Wins", raceWin);
		}
		else if(finishedTime.Equals(positionArray[1]))
		{
			PlayerPrefs.SetInt("Toatal Coins", ((PlayerPrefs.GetInt("Toatal Coins")) + 700));
		}
		else if(finishedTime.Equals(positionArray[2]))
		{
			PlayerPrefs.SetInt("Toatal Coins", ((PlayerPrefs.GetInt("Toatal Coins")) + 500));
		}
		else
		{
			PlayerPrefs.SetInt("Toatal Coins", ((PlayerPrefs.GetInt("Toatal Coins")) + 200));
		}
	}

	void OnTriggerEnter(Collider col)
	{
		
		// Clears the wrong-way alert when the checkpoint script reports a collision.
		if(checkPoints.collide == true)
			Alert.text = string.Empty;
		
		// Touching the object with this exact name starts the two-second return to the track.
		if(col.gameObject.name == "TerrainAndTrees")
		StartCoroutine(PutOnTrack());
	}


	/// <summary>
	/// Sorts the four AI positions ascending and places the player among them with strict
	/// comparisons, so a tie with an opponent keeps the previous text. Example: AI {10, 20, 30, 40}
	/// and player 25 falls between 20 and 30, giving "3/5".
	/// </summary>
	public virtual void DisplayCarPosition()
	{
		if(poistionDisplay == true)
		{
			opponentPositions[0] = AI_Script.carPosition;
			opponentPositions[1] = AI_Script1.carPosition;
			opponentPositions[2] = AI_Script2.carPosition;
			opponentPositions[3] = AI_Script3.carPosition;
			opponentPositions.sort();
			
			int lastOpponent = (int)opponentPositions[0];
			int thirdOpponent = (int)opponentPositions[1];
			int secondOpponent = (int)opponentPositions[2];
			int leadingOpponent = (int)opponentPositions[3];
			
			if(carPositionIndicator > leadingOpponent)
			{
				CarPositionText.text = "1/5";
			}
			if(carPositionIndicator < lastOpponent)
			{
				if(gameFinished == false)
					CarPositionText.text = "5/5";
				else
					CarPositionText.text = string.Empty;
			}
			if(carPositionIndicator < leadingOpponent && carPositionIndicator > secondOpponent)
			{
				CarPositionText.text = "2/5";
			}
			if(carPositionIndicator < secondOpponent && carPositionIndicator > thirdOpponent)
			{
				CarPositionText.text = "3/5";
			}
			if(carPositionIndicator < thirdOpponent && carPositionIndicator > lastOpponent)
			{
				CarPositionText.text = "4/5";
			}
			
			
		}
		else CarPositionText.text = string.Empty;
	}
	
	/// <summary>
	/// Sets the lap label and refreshes the clock fields, which Update also recomputes every frame.
	/// </summary>
	public virtual void UpDateLap(int lap)
	{
		LapCount.text = lap.ToString();

       min = (int)(timeCount / 60f);
	   sec = (int)(timeCount % 60f);
	   fraction = (int)((timeCount * 100) % 100f);
	}

	public virtual void DisplayFinishPosition()
	{
	}
	
	/// <summary>
	/// Sets contact when any contact's own collider belongs to one of the four wheel transforms.
	/// </summary>
	void OnCollisionStay(Collision collision) 
	{
		foreach (ContactPoint contact in collision.contacts)
		{
				if (contact.thisCollider.transform == frontLeftWheel)
               		hasWheelContact = true;
				if (contact.thisCollider.transform == frontRightWheel)
					hasWheelContact = true;
				if (contact.thisCollider.transform == backLeftWheel)
					hasWheelContact = true;
				if (contact.thisCollider.transform == backRightWheel)
					hasWheelContact = true;
		}
	}

	void OnCollisionExit(Collision collisionInfo) 
	{
		// Any collision that ends clears contact, including one that did not involve a wheel.
		hasWheelContact = false;
	}
	
	/// <summary>
	/// Stops the car at once, then after two seconds places it at the position held by
	/// checkPoints.playerTransform.
	/// </summary>
	public virtual IEnumerator PutOnTrack()
	{
		transform.rigidbody.velocity = Vector3.zero;
		yield return new WaitForSeconds(2);
		
		transform.position = new Vector3(_originalPosX, _originalPosY, _originalPosZ);
		transform.position = checkPoints.playerTransform.position;
	}
	
	/// <summary>
	/// Shows the small activity spinner, yields, then loads scene index 0; Start hides the spinner
	/// again.
	/// </summary>
	public virtual IEnumerator IEnumerator()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		
		yield return new WaitForSeconds(0);
		
		Application.LoadLevel(0);
	}
	
	void FixedUpdate () 
	{
		// The speed readout is velocity magnitude times 2.237, truncated. Example: 20 m/s shows
		// 44.
		speedK = (int)((rigidbody.velocity.magnitude) * 2.237f);
		speedKm.text = speedK.ToString();
		
	}

	/// <summary>
	/// Sets a local-space center of mass for each car number, and some cars also depend on
	/// "Selected Level" or "SelectedTrack". Other numbers keep the center of mass the physics
	/// engine computed.
	/// </summary>
	public virtual void setCenterOfMass()
	{
		int carNumber = PlayerPrefs.GetInt("CarNumber");
		
		if (carNumber == 0)
		{
			rigidbody.centerOfMass = new Vector3(0,0.1f,1);
		}
		else if (carNumber == 1)
		{
			rigidbody.centerOfMass = new Vector3(0.7f, 0.1f, 1);
		}
		else if (carNumber == 2)
		{
			if(PlayerPrefs.GetInt("Selected Level") == 0)
				rigidbody.centerOfMass = new Vector3(0.7f, 0.05f, 1);
			else rigidbody.centerOfMass = new Vector3(0.7f, 0.05f, 0.5f);
		}
		else if (carNumber == 3)
		{
			rigidbody.centerOfMass = new Vector3(1,0,1);
		}
		else if (carNumber == 4)
		{
			if(PlayerPrefs.GetInt("SelectedTrack") == 2)
			rigidbody.centerOfMass = new Vector3(0, 0.05f, 1f);
			else rigidbody.centerOfMass = new Vector3(0, 0.1f, 0.06f);
		}
		else if(carNumber == 5)
		{
		 	if(PlayerPrefs.GetInt("Selected Level") == 0)
		 	rigidbody.centerOfMass = new Vector3(0.9f, 0.05f, 1f);
		 	else
		 	rigidbody.centerOfMass = new Vector3(1.0f, 0.05f, 1f);
		}
	}
	
	/// <summary>
	/// Finishing track 0 sets "2ndTrack" to 1 and track 1 sets "3rdTrack" to 1; other tracks change
	/// nothing, and a flag that is already set is left alone.
	/// </summary>
	public virtual void unlockTracks()
	{
		int trackSelected = PlayerPrefs.GetInt("SelectedTrack");
		
		if(trackSelected == 0)
		{
			if(PlayerPrefs.GetInt("2ndTrack") == 0)
		   	PlayerPrefs.SetInt("2ndTrack", 1);
		}
		else
		if(trackSelected == 1)
		{
			if(PlayerPrefs.GetInt("3rdTrack") == 0)
		   	PlayerPrefs.SetInt("3rdTrack", 1);
		}
	}
}
