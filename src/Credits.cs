using UnityEngine;
using System.Collections;
using ChartboostSDK;

public class Credits : MonoBehaviour {
	private float originalWidth = 1024f;  // define here the original resolution
	private float originalHeight  = 768f; // you used to create the GUI contents 
	private Vector3 scale;
    private FXSound myFxSound;
	 //ads

	Chartboost csScript;
    CBLocation lScript;

	public GUISkin skin;
	public GUISkin backButtonSkin;
	public GUISkin skin2;

	public Texture backGroundTexture;
	public Texture creditsTexture;
	public Texture backButtonTexture;

	public Vector2 scrollPosition;
    public Rect scrollBounds;
    public Rect tapBounds;




	// Use this for initialization
	void Start () {


        myFxSound = (FXSound)FindObjectOfType(typeof(FXSound));
        
		
		Handheld.StopActivityIndicator();

	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnGUI (){
	GUI.skin = skin;

	// GUI is laid out at 1024x768 and scaled to the screen. For example, a 2048x1536 screen gives
	// a scale of (2, 2).
	scale.x = Screen.width/originalWidth; // calculate hor scale
	scale.y = Screen.height/originalHeight; // this in vert scale
	scale.z = 1;
	var svMat = GUI.matrix; // save current matrix
	// substitute matrix - only scale is altered from standard
	GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

	GUI.Box (new Rect (0,0,originalWidth,originalHeight), string.Empty);


	
	//scroll
	
		scrollBounds = new Rect (0, 0, 1140, 1550);
		
		// Dragging inside the area sets the scroll offset to the pointer's y. The event is then
		// used so the scroll view does not also handle the drag.
		if (scrollBounds.Contains(Event.current.mousePosition) && Event.current.type == EventType.MouseDrag)
				{
					scrollPosition.y = Event.current.mousePosition.y;
					Event.current.Use();	
				}
				
		// The 1024x2280 content is taller than the view, so it can scroll vertically.
		scrollPosition = GUI.BeginScrollView (new Rect(0 ,0, 1140, 1550), scrollPosition,new Rect (-80, -150, 1024, 2280));
		GUI.DrawTexture (new Rect(0 ,0, creditsTexture.width,creditsTexture.height), creditsTexture);
		GUI.EndScrollView();
		
		GUI.skin = skin2;
		if (GUI.Button (new Rect(scale.x + 590 ,scale.y + 685, 256, 76), "More Applications")) {
		myFxSound.SendMessage("buttonPressed_Menu");
			  Chartboost.showMoreApps (CBLocation.Default);
			
		}
		
		
		GUI.skin = backButtonSkin;
		if (GUI.Button (new Rect(scale.x + 940 ,scale.y + 700, 64, 55), string.Empty)) {
			myFxSound.SendMessage("buttonPressed_Menu");
			Application.LoadLevel("MainMenu");
		}
		

		// The saved matrix must be restored here, or the scaling would carry over to GUI drawn
		// later.
		GUI.matrix = svMat; // restore matrix
	

	}
 public void IEnumerator(){
	Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
	Handheld.StartActivityIndicator();
}
}
