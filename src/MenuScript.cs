/*
 * Draws a main menu in immediate-mode GUI, scaled each OnGUI pass from a 1024x768 layout to the
 * current screen, with five side buttons. The first button selects the race panel and the other
 * four load scenes. While selGridInt is 0, the panel shows the car chosen by the stored CarNumber,
 * the track chosen by SelectedTrack, and a race button that sets Loading.levelName and opens the
 * Loading scene. Coins, wins, laps, selections and upgrade levels all live in PlayerPrefs. The
 * upgrade methods spend 1000 coins per step and then refresh the update-button flags.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]

public class MenuScript : MonoBehaviour {


	/// <summary>
	/// Reference resolution the layout is written in. OnGUI divides the screen size by these values
	/// to get the scale, e.g. a 2048x1536 screen gives a scale of (2, 2).
	/// </summary>
	float originalWidth = 1024;
	float originalHeight = 768;
	/// <summary>
	/// Recomputed every OnGUI pass. Besides driving the GUI matrix, its x and y are added as small
	/// offsets to the button and car rects.
	/// </summary>
	Vector3 scale;

	/// <summary>
	/// Found once in Start. Each menu click sends it a named message to play a sound.
	/// </summary>
	FXSound myFxSound;


	public Texture texture1;
	public Texture texture2;
	public Texture texture3;
	public Texture texture4;
	public Texture texture5;

	/// <summary>
	/// Highlighted image shown on the first button while selGridInt is 0.
	/// </summary>
	public Texture ctexture1;

	/// <summary>
	/// Copy of texture1 taken in Start, so the first button can revert to its plain image when
	/// selGridInt is not 0.
	/// </summary>
	Texture originalTexture1;

	public GUISkin bgSkin;
	public GUISkin skin;
	public GUISkin raceSkin;
	public GUISkin updateSkin;

/// <summary>
/// Only the value 0 shows the race panel and highlights the first button. The first button sets it
/// back to 0.
/// </summary>
public int selGridInt;
public Texture raceBtnTexture;
public Texture raceBtnSelectorTexture;
public Texture backGroundTexture;
public Font textFont;

bool bol;

public Texture trackTexture1;
public Texture trackTexture2;
public Texture trackTexture3;

public Texture carTexture1;
public Texture carTexture2;
public Texture carTexture3;
public Texture carTexture4;
public Texture carTexture5;
public Texture carTexture6;

/// <summary>
/// Bar image drawn three times under each car in DisplaySelectedCar, stretched to a width chosen
/// per CarNumber.
/// </summary>
public Texture2D texture;

/// <summary>
/// Flags for the three upgrade buttons. updateBtnsVisible only ever clears them and never sets them
/// back to true.
/// </summary>
bool updateVisible1 = true;
bool updateVisible2 = true;
bool updateVisible3 = true;


/// <summary>
/// Track panel and label positions in layout units. Unlike the buttons, no scale.x or scale.y
/// offset is added to them, but the GUI matrix still scales them.
/// </summary>
public int trackTexturePosX = 375;
public int trackTexturePosY = 97;

public int titleLabelPosX;
public int titleLabelPosY;

public int NumberofLapPosX;
public int NumberofLapPosY;

public int fourPosX;
public int fourPosY;

public int kmPosX;
public int kmPosY;



	public virtual void  Start (){
		
		// Looked up by type, so the first active FXSound found in the scene receives the menu's
		// sound messages.
		myFxSound = (FXSound)FindObjectOfType(typeof(FXSound));
		updateBtnsVisible();
		// Stops the activity indicator that the IEnumerator coroutine starts.
		Handheld.StopActivityIndicator ();
		// An unset key reads as 0, so a first run stores a default of 3 laps. A stored 0 is
		// replaced the same way.
		if(PlayerPrefs.GetInt("NumberofLap") == 0)
			PlayerPrefs.SetInt("NumberofLap", 3);
		// Must be taken before OnGUI swaps texture1 for ctexture1, otherwise the plain image would
		// be lost.
		originalTexture1 = texture1;

	}
	
	public virtual void  OnGUI (){

		GUI.skin.font = textFont;
		GUI.skin = skin;

		scale = new Vector3(Screen.width / originalWidth, Screen.height / originalHeight, 1);
		// Saved so the scaling matrix can be restored at the end of the pass. Without that, GUI
		// code running after this would draw scaled.
		Matrix4x4 svMat = GUI.matrix;

		// From here on, every rect is in 1024x768 units and is stretched to fit the screen.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);

GUI.skin = bgSkin;
GUI.Box(new Rect(0,0,originalWidth,originalHeight),"");

// All five buttons are sized from texture1, so the button images share one footprint and are
// stacked about 112 units apart.
if(GUI.Button(new Rect(scale.x+793,scale.y+132,texture1.width,texture1.height),texture1,"")){

	selGridInt = 0;
	myFxSound.SendMessage("buttonPressed_Menu");

}



// The target scene name is stored in the static Loading.levelName before the Loading scene is
// opened.
if(GUI.Button(new Rect(scale.x+793,scale.y+243,texture1.width,texture1.height),texture2,"")){

Loading.levelName = "Car Garage";
Application.LoadLevel("Loading");
myFxSound.SendMessage("buttonPressed_Menu");

}



if(GUI.Button(new Rect(scale.x+793,scale.y+355,texture1.width,texture1.height),texture3,"")){

Application.LoadLevel("Tracks");
myFxSound.SendMessage("buttonPressed_Menu");
}
if(GUI.Button(new Rect(scale.x+793,scale.y+468,texture1.width,texture1.height),texture4,"")){

Application.LoadLevel("Settings");
myFxSound.SendMessage("buttonPressed_Menu");
}
if(GUI.Button(new Rect(scale.x+793,scale.y+580,texture1.width,texture1.height),texture5,"")){

Application.LoadLevel("Credits");
myFxSound.SendMessage("buttonPressed_Menu");
}

// The swap takes effect on the next OnGUI pass, so the highlight appears one pass after a click.
if(selGridInt == 0)
texture1 = ctexture1;
else
texture1 = originalTexture1;


// The race panel draws with raceSkin. When DisplaySelectedCar runs, it switches the skin to
// updateSkin, so DisplayTracks and the labels below then use that skin.
GUI.skin =raceSkin;
if(selGridInt == 0){
bol = false;
DisplaySelectedCar();
DisplayTracks();
}
// Coin and win totals are read from PlayerPrefs on every pass, so changes made by the upgrade
// methods show at once.
GUI.Label(new Rect(scale.x+900,scale.y+15,350,200),PlayerPrefs.GetInt("Toatal Coins").ToString());
GUI.Label(new Rect(scale.x+960,scale.y+60,350,200),PlayerPrefs.GetInt("Race Wins").ToString());
// Restores the matrix saved at the start of the pass.
GUI.matrix = svMat;
	}

/// <summary>
/// Draws the race button and then the selected car with three bars. A CarNumber outside 0 to 5
/// draws no car.
/// </summary>
public virtual void DisplaySelectedCar(){


// RepeatButton returns true on each pass while it is held down, so the sound message and the scene
// load are issued during the hold.
if(GUI.RepeatButton(new Rect(scale.x+415,scale.y+645,raceBtnTexture.width-150,raceBtnTexture.height),raceBtnTexture)){
myFxSound.SendMessage("buttonPressed_Race");

GUI.DrawTexture(new Rect(scale.x+420,scale.y+662,raceBtnSelectorTexture.width-160,raceBtnSelectorTexture.height-32),raceBtnSelectorTexture);
	
	// SelectedTrack 0 and 1 each map to their own scene. Any other value, including 2, loads Map3.
	if(PlayerPrefs.GetInt("SelectedTrack") == 0)
	Loading.levelName = "CarScene";
	
else if(PlayerPrefs.GetInt("SelectedTrack") == 1)
Loading.levelName = "desrt";
	else
Loading.levelName = "Map3";
	
	Application.LoadLevel("Loading");

}

if(PlayerPrefs.GetInt("CarNumber") == 0){

GUI.DrawTexture(new Rect(scale.x+0,scale.y+460,350,250),carTexture1);
// Three bars are placed at y 520, 574 and 626, each shifted further right. Their width is 73 for
// cars 0 to 2, 145 for car 3 and 220 for cars 4 and 5.
GUI.DrawTexture(new Rect(scale.x+385,scale.y+520,73,texture.height-1),texture);
GUI.DrawTexture(new Rect(scale.x+402,scale.y+574,73,texture.height-1),texture);
GUI.DrawTexture(new Rect(scale.x+418,scale.y+626,73,texture.height-1),texture);
}

if(PlayerPrefs.GetInt("CarNumber") == 1){
GUI.DrawTexture(new Rect(scale.x+0,scale.y+460,320,220),carTexture2);
GUI.DrawTexture(new Rect(scale.x+385,scale.y+520,73,texture.height-1),texture);
GUI.DrawTexture(new Rect(scale.x+402,scale.y+574,73,texture.height-1),texture);
GUI.DrawTexture(new Rect(scale.x+418,scale.y+626,73,texture.height-1),texture);

}

if(PlayerPrefs.GetInt("CarNumber") == 2){

GUI.DrawTexture(new Rect(scale.x+0,scale.y+460,320,220),carTexture3);
GUI.DrawTexture(new Rect(scale.x+385,scale.y+520,73,texture.height-1),texture);
GUI.DrawTexture(new Rect(scale.x+402,scale.y+574,73,texture.height-1),texture);
GUI.DrawTexture(new Rect(scale.x+418,scale.y+626,73,texture.height-1),texture);

}
if(PlayerPrefs.GetInt("CarNumber") == 3){

GUI.DrawTexture(new Rect(scale.x+0,scale.y+460,350,250),carTexture4);
GUI.DrawTexture(new Rect(scale.x+385,scale.y+520,145,texture.height-1),texture);
GUI.DrawTexture(new Rect(scale.x+402,scale.y+574,145,texture.height-1),texture);
GUI.DrawTexture(new Rect(scale.x+418,scale.y+626,145,texture.height-1),texture);

}
if(PlayerPrefs.GetInt("CarNumber") == 4){

GUI.DrawTexture(new Rect(scale.x+0,scale.y+460,350,250),carTexture5);
GUI.DrawTexture(new Rect(scale.x+385,scale.y+520,220,texture.height-1),texture);
GUI.DrawTexture(new Rect(scale.x+402,scale.y+574,220,texture.height-1),texture);
GUI.DrawTexture(new Rect(scale.x+418,scale.y+626,220,texture.height-1),texture);

}
if(PlayerPrefs.GetInt("CarNumber") == 5){

GUI.DrawTexture(new Rect(scale.x+0,scale.y+460,350,250),carTexture6);
GUI.DrawTexture(new Rect(scale.x+385,scale.y+520,220,texture.height-1),texture);
GUI.DrawTexture(new Rect(scale.x+402,scale.y+574,220,texture.height-1),texture);
GUI.DrawTexture(new Rect(scale.x+418,scale.y+626,220,texture.height-1),texture);

}
	// Skin switch that stays in effect for the rest of OnGUI, covering the track panel and the
	// coin and win labels.
	GUI.skin=updateSkin;
}

/// <summary>
/// Draws the track picture and its fixed texts for SelectedTrack 0, 1 or 2; any other value draws
/// nothing. The lap figure shown is the stored NumberofLap.
/// </summary>
public virtual void DisplayTracks(){
	//tracks

	if(PlayerPrefs.GetInt("SelectedTrack") == 0){
		GUI.Button(new Rect(trackTexturePosX,trackTexturePosY,400,400),trackTexture1, GUIStyle.none);
		GUI.Label(new Rect(titleLabelPosX,titleLabelPosY,1000,1000), "Mountain Valley");
		GUI.Label(new Rect(NumberofLapPosX,NumberofLapPosY,600,600), PlayerPrefs.GetInt("NumberofLap").ToString());
		GUI.Label(new Rect(fourPosX,fourPosY,600,600), "4");
		GUI.Label(new Rect(kmPosX,kmPosY,600,600), "2.05 Km");
	}
	else if(PlayerPrefs.GetInt("SelectedTrack") == 1){
		GUI.Button(new Rect(trackTexturePosX,trackTexturePosY,400,400),trackTexture2, GUIStyle.none);
		GUI.Label(new Rect(titleLabelPosX,titleLabelPosY,1000,1000), "Desert");

		GUI.Label(new Rect(NumberofLapPosX,NumberofLapPosY,600,600), PlayerPrefs.GetInt("NumberofLap").ToString());
		GUI.Label(new Rect(fourPosX,fourPosY,600,600), "4");
		GUI.Label(new Rect(kmPosX,kmPosY,600,600), "3.5 Km");
	}
	else if(PlayerPrefs.GetInt("SelectedTrack") == 2){
		GUI.Button(new Rect(trackTexturePosX,trackTexturePosY,400,400),trackTexture3, GUIStyle.none);
		GUI.Label(new Rect(titleLabelPosX,titleLabelPosY,1000,1000), "City");
		
		GUI.Label(new Rect(NumberofLapPosX,NumberofLapPosY,600,600), PlayerPrefs.GetInt("NumberofLap").ToString());
		GUI.Label(new Rect(fourPosX,fourPosY,600,600), "4");
		GUI.Label(new Rect(kmPosX,kmPosY,600,600), "4.5 Km");
	}

}


/// <summary>
/// Raises the current car's acceleration by 142 for 1000 coins while its level is below 426.
/// Starting from 0, the steps go 0, 142, 284, 426, and after that the else branch logs instead.
/// With fewer than 1000 coins, or a CarNumber other than 0 to 2, nothing changes.
/// </summary>
public virtual void UpdateCarAcceleration(){
	if(PlayerPrefs.GetInt("CarNumber") == 0)
	{
		if(PlayerPrefs.GetInt("Car1 Acceleration") < 426)
		{
			if(PlayerPrefs.GetInt("Toatal Coins") >= 1000)
			{
				PlayerPrefs.SetInt("Car1 Acceleration",PlayerPrefs.GetInt("Car1 Acceleration") + 142);
				PlayerPrefs.SetInt("Toatal Coins", 	   PlayerPrefs.GetInt("Toatal Coins")      - 1000);
			}
		}else{Debug.Log("Fully Upgraded");}
	}
	
	if(PlayerPrefs.GetInt("CarNumber") == 1)
	{
		if(PlayerPrefs.GetInt("Car2 Acceleration") < 426)
		{
			if(PlayerPrefs.GetInt("Toatal Coins") >= 1000)
			{
				PlayerPrefs.SetInt("Car2 Acceleration",PlayerPrefs.GetInt("Car2 Acceleration") + 142);
				PlayerPrefs.SetInt("Toatal Coins", 	   PlayerPrefs.GetInt("Toatal Coins")      - 1000);
			}
		}else{Debug.Log("Fully Upgraded");}
	}
	
	
	
	
	if(PlayerPrefs.GetInt("CarNumber") == 2)
	{
		if(PlayerPrefs.GetInt("Car3 Acceleration") < 426)
		{
			if(PlayerPrefs.GetInt("Toatal Coins") >= 1000)
			{
				PlayerPrefs.SetInt("Car3 Acceleration",PlayerPrefs.GetInt("Car3 Acceleration") + 142);
				PlayerPrefs.SetInt("Toatal Coins", 	   PlayerPrefs.GetInt("Toatal Coins")      - 1000);
			}
		}else{Debug.Log("Fully Upgraded");}
	}
	// Re-checks the flags, so a level that has just reached 426 clears its update flag.
	updateBtnsVisible();
}	
	
/// <summary>
/// Same scheme as UpdateCarAcceleration, applied to the Speed keys: +142 per 1000 coins, blocked
/// once the level is no longer below 426.
/// </summary>
public virtual void UpdateCarSpeed(){
	if(PlayerPrefs.GetInt("CarNumber") == 0)
	{
		if(PlayerPrefs.GetInt("Car1 Speed") < 426)
		{
			if(PlayerPrefs.GetInt("Toatal Coins") >= 1000)
			{
				PlayerPrefs.SetInt("Car1 Speed" ,PlayerPrefs.GetInt("Car1 Speed") + 142);
				PlayerPrefs.SetInt("Toatal Coins", PlayerPrefs.GetInt("Toatal Coins") - 1000 );
			}
		}else{Debug.Log("Fully Upgraded");}
	}
	
	if(PlayerPrefs.GetInt("CarNumber") == 1)
	{
		if(PlayerPrefs.GetInt("Car2 Speed") < 426)
		{
			if(PlayerPrefs.GetInt("Toatal Coins") >= 1000)
			{
				PlayerPrefs.SetInt("Car2 Speed" ,PlayerPrefs.GetInt("Car2 Speed") + 142);
				PlayerPrefs.SetInt("Toatal Coins", PlayerPrefs.GetInt("Toatal Coins") - 1000 );
			}
		}else{Debug.Log("Fully Upgraded");}
	}
	
	
	
	if(PlayerPrefs.GetInt("CarNumber") == 2)
	{
		if(PlayerPrefs.GetInt("Car3 Speed") < 426)
		{
			if(PlayerPrefs.GetInt("Toatal Coins") >= 1000)
			{
				PlayerPrefs.SetInt("Car3 Speed" ,PlayerPrefs.GetInt("Car3 Speed") + 142);
				PlayerPrefs.SetInt("Toatal Coins", PlayerPrefs.GetInt("Toatal Coins") - 1000 );
			}
		}else{Debug.Log("Fully Upgraded");}
	}
	updateBtnsVisible();
}
/// <summary>
/// Same scheme again for the Brakes keys, with the same cost, step size and limit.
/// </summary>
public virtual void UpdateCarBrakes(){
	if(PlayerPrefs.GetInt("CarNumber") == 0)
	{
		if(PlayerPrefs.GetInt("Car1 Brakes") < 426)
		{
			if(PlayerPrefs.GetInt("Toatal Coins") >= 1000)
			{
				PlayerPrefs.SetInt("Car1 Brakes" ,PlayerPrefs.GetInt("Car1 Brakes") + 142);
				PlayerPrefs.SetInt("Toatal Coins", PlayerPrefs.GetInt("Toatal Coins") - 1000 );
			}
		}else{Debug.Log("Fully Upgraded");}
	}
	
	if(PlayerPrefs.GetInt("CarNumber") == 1)
	{
		if(PlayerPrefs.GetInt("Car2 Brakes") < 426)
		{
			if(PlayerPrefs.GetInt("Toatal Coins") >= 1000)
			{
				PlayerPrefs.SetInt("Car2 Brakes" ,PlayerPrefs.GetInt("Car2 Brakes") + 142);
				PlayerPrefs.SetInt("Toatal Coins", PlayerPrefs.GetInt("Toatal Coins") - 1000 );
			}
		}else{Debug.Log("Fully Upgraded");}
	}
	
	
	
	if(PlayerPrefs.GetInt("CarNumber") == 2)
	{
		if(PlayerPrefs.GetInt("Car3 Brakes") < 426)
		{
			if(PlayerPrefs.GetInt("Toatal Coins") >= 1000)
			{
				PlayerPrefs.SetInt("Car3 Brakes" ,PlayerPrefs.GetInt("Car3 Brakes") + 142);
				PlayerPrefs.SetInt("Toatal Coins", PlayerPrefs.GetInt("Toatal Coins") - 1000 );
			}
		}else{Debug.Log("Fully Upgraded");}
	}
	updateBtnsVisible();
}


// this reduce the memory:
public virtual IEnumerator IEnumerator(){
	// Shows the small activity indicator, yields, then forces a garbage collection. This only runs
	// as a coroutine when started through StartCoroutine.
	Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
	Handheld.StartActivityIndicator();
	
	// A zero-second wait still suspends the coroutine until a later frame, so the indicator can
	// appear before the collection starts.
	yield return new WaitForSeconds(0);
	
	System.GC.Collect();
}


	
/// <summary>
/// Clears an update flag only when the current car's matching stat equals 426 exactly, e.g.
/// 142+142+142. Only CarNumber 0, 1 and 2 are checked.
/// </summary>
public virtual void updateBtnsVisible(){
		
	int carNumber = PlayerPrefs.GetInt("CarNumber");
	
	if(carNumber == 0)
	{
	   if(PlayerPrefs.GetInt("Car1 Acceleration")==426) updateVisible1=false;
	   if(PlayerPrefs.GetInt("Car1 Speed")==426) updateVisible2=false;
	   if(PlayerPrefs.GetInt("Car1 Brakes")==426)updateVisible3=false;
	}
	if(carNumber==1)
	{	
	   if(PlayerPrefs.GetInt("Car2 Acceleration")==426) updateVisible1=false;
	   if(PlayerPrefs.GetInt("Car2 Speed")==426) updateVisible2=false;
	   if(PlayerPrefs.GetInt("Car2 Brakes")==426)updateVisible3=false;
	}
	if(carNumber==2)
	{
	   if(PlayerPrefs.GetInt("Car3 Acceleration")==426) updateVisible1=false;
	   if(PlayerPrefs.GetInt("Car3 Speed")==426) updateVisible2=false;
	   if(PlayerPrefs.GetInt("Car3 Brakes")==426)updateVisible3=false;
	}

}

public virtual void Main()
{
}
	
}
