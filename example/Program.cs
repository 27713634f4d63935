// The example: plays Unity's part for one game, from the splash through a race to the results, the main menu
// and the credits. It builds each level's objects in code, with blank art where the art is missing, steps the
// frames, moves the player's car along the track as Unity's physics would under the throttle, sends the
// triggers, clicks as a player would, and prints what the game shows.
// Usage: dotnet run --project example -- CAR TRACK LAPS   (CAR 0 to 5, TRACK 0 to 2, LAPS 0 for the menu's own)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Game {

	public static readonly string[] Levels = { "Splash", "MainMenu", "Loading", "Credits", "CarScene", "desrt", "Map3" };
	public static string level;     // the level loaded last
	public static bool autopilot;   // drive the player's car once Go
	static List<GameObject> movers = new List<GameObject> (), triggers = new List<GameObject> ();
	static HashSet<(GameObject, GameObject)> inside = new HashSet<(GameObject, GameObject)> ();
	static int nextPoint;           // the checkpoint the autopilot heads for
	static readonly Type[] art = { typeof(GUISkin), typeof(Font), typeof(AudioClip), typeof(Material) };

	public static void Main (string[] args) {
		string[] keys = { "CarNumber", "SelectedTrack", "NumberofLap" };
		for (int i = 0; i < keys.Length; i++)
			PlayerPrefs.SetInt (keys[i], args.Length > i ? int.Parse (args[i]) : 0);
		Environment.Exit (Play () ? 0 : 1);
	}

	// one game, as its player would play it; true when the race reached its results
	public static bool Play () {
		Application.levels = Levels;
		QualitySettings.shadowDistance = 150;
		autopilot = true;
		Load ("Splash");
		Show ("Main menu");
		Click ("[raceBtnTexture]");
		MyCar car = (MyCar)Object.FindObjectOfType (typeof(MyCar));
		Dictionary<string, string> seen = new Dictionary<string, string> ();
		for (int frame = 0; !GUI.drawn.Any (d => d.text == "MAIN MENU"); frame++) {
			if (frame == 100000)
				return false;
			Frame ();
			var shown = new Dictionary<string, string> { { "countdown", car.Text.text }, { "position", car.CarPositionText.text },
				{ "lap", FinishLineScript.Laps + "/" + PlayerPrefs.GetInt ("NumberofLap") }, { "alert", car.Alert.text } };
			foreach (var text in shown)
				if (seen.GetValueOrDefault (text.Key) != text.Value) {
					seen[text.Key] = text.Value;
					if (!string.IsNullOrEmpty (text.Value))
						Console.WriteLine ("{0,7:F2}s {1} {2}", Time.time, text.Key, text.Value);
				}
		}
		Show ("Results");
		Click ("MAIN MENU");
		Show ("Main menu");
		Click ("[texture5]");
		Show ("Credits");
		Click ("More Applications");
		Click (new Vector2 (970, 725));
		Show ("Main menu");
		return true;
	}

	// prints the screen, a line for each row
	static void Show (string title) {
		Frame ();
		Console.WriteLine ("== " + title + " (" + level + ")");
		foreach (var row in GUI.drawn.GroupBy (d => (int)d.rect.y).OrderBy (g => g.Key))
			Console.WriteLine ("   " + string.Join ("  ", row.OrderBy (d => d.rect.x).Select (d => d.text)));
	}

	// Unity loads the level: the objects of the last go but those kept, the new ones are built and started
	public static void Load (string name) {
		foreach (GameObject go in GameObject.all.ToArray ())
			if (!go.kept)
				Object.Destroy (go);
		level = name;
		Application.levelAsked = null;
		Application.loadedLevel = Array.IndexOf (Levels, name);
		movers.Clear ();
		triggers.Clear ();
		inside.Clear ();
		int kept = GameObject.all.Count;
		if (name == "Splash") {
			Make ("Sound", typeof(FXSound), typeof(Music));
			Make ("Main Camera", typeof(CameraStartUp));
		} else if (name == "MainMenu") {
			MenuScript menu = Add<MenuScript> (new GameObject ("Menu"));
			menu.titleLabelPosX = menu.NumberofLapPosX = menu.fourPosX = menu.kmPosX = 600;
			menu.titleLabelPosY = 500;
			menu.NumberofLapPosY = 540;
			menu.fourPosY = 580;
			menu.kmPosY = 620;
		} else if (name == "Loading" || name == "Credits")
			Make (name, Script (name));
		else if (Application.loadedLevel >= 4)
			Track (Application.loadedLevel - 4);
		else
			Console.WriteLine ("(" + name + " is a level not built here)");
		foreach (GameObject go in GameObject.all.Skip (kept).ToArray ())
			if (go.activeInHierarchy)
				go.SendMessage ("Start", null, SendMessageOptions.DontRequireReceiver);
		if (Application.levelAsked != null)
			Load (Application.levelAsked);
	}

	// a closed track of eight waypoints, each a checkpoint facing the next, the triggers, the cars and the opponents
	static void Track (int n) {
		Controller controller = Add<Controller> (new GameObject ("Controller"));
		GameObject holder = Make ("Waypoints", typeof(DrawWaypointGizmos_Script));
		Transform[] points = new Transform[8];
		for (int i = 0; i < 8; i++) {
			points[i] = Trigger ("Waypoint " + i, Around (n, i), typeof(checkPoints)).transform;
			points[i].parent = holder.transform;
			points[i].rotation = Quaternion.LookRotation (Around (n, i + 1) - Around (n, i));
		}
		Trigger ("Finish Line", Around (n, 0), typeof(FinishLineScript));
		Trigger ("Mid-track", Around (n, 4), typeof(StartScript));
		Trigger ("Lap CheckPoint", Around (n, 7), typeof(CheckPoint));
		Make ("Main Camera", typeof(CarCamera));
		Make ("Pause", typeof(PauseController));
		Vector3 back = (Around (n, 7) - Around (n, 0)).normalized;
		controller.PlayersCarsArray = new GameObject[6];
		for (int c = 0; c < 6; c++)
			controller.PlayersCarsArray[c] = Car ("Car " + c, points, Around (n, 0) + back * 4);
		string[] tags = { "EnemyCar", "EnemyCarr", "EnemyCar2", "EnemyCar3" };
		for (int k = 0; k < 4; k++) {
			Type script = Script ("AI_Script" + (k == 0 ? "" : k.ToString ()));
			GameObject enemy = Make (tags[k], typeof(Collider), script);
			enemy.tag = tags[k];
			enemy.transform.position = Around (n, 0) + back * (7 + 3 * k);
			dynamic ai = enemy.GetComponent (script);
			ai.waypointHolder = holder.transform;
			ai.speed = 14 + 3 * k;
			movers.Add (enemy);
		}
		nextPoint = 0;
	}

	static Vector3 Around (int track, int i) {
		double angle = i * Math.PI / 4;
		return new Vector3 ((float)Math.Sin (angle), 0, (float)Math.Cos (angle)) * (40 + 20 * track);
	}

	static GameObject Trigger (string name, Vector3 position, Type script) {
		GameObject trigger = Make (name, typeof(Collider), script);
		trigger.transform.position = position;
		triggers.Add (trigger);
		return trigger;
	}

	// a player's car: its wheels, their models, the HUD's texts
	static GameObject Car (string name, Transform[] points, Vector3 position) {
		GameObject car = Make (name, typeof(Rigidbody), typeof(Collider), typeof(SoundController), typeof(CrashController));
		car.tag = "Player Car";
		MyCar my = Add<MyCar> (car);
		my.myCar = car;
		my.checkPointArray = points;
		my.GearRatio = new float[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
		WheelCollider[] wheels = new WheelCollider[4];
		for (int i = 0; i < 4; i++) {
			wheels[i] = Part<WheelCollider> (car, "Wheel " + i);
			wheels[i].transform.localPosition = new Vector3 (i % 2 == 0 ? -0.8f : 0.8f, 0.3f, i < 2 ? 1.3f : -1.3f);
			wheels[i].isGrounded = true;
			Add<SkiddingScript> (wheels[i].gameObject);
			Part<CarWheel> (car, "Wheel Model " + i).CorrespondingCollider = wheels[i];
		}
		my.FrontLeftWheel = wheels[0];
		my.FrontRightWheel = wheels[1];
		my.RareLeftWheel = wheels[2];
		my.RareRightWheel = wheels[3];
		my.frontLeftWheel = wheels[0].transform;
		my.frontRightWheel = wheels[1].transform;
		my.backLeftWheel = wheels[2].transform;
		my.backRightWheel = wheels[3].transform;
		my.Text = Part<TextMesh> (car, "Countdown");
		my.timeCounter = Part<GUIText> (car, "Time");
		my.LapCount = Part<GUIText> (car, "Laps");
		my.Alert = Part<GUIText> (car, "Alert");
		my.speedKm = Part<GUIText> (car, "Speed");
		my.CarPositionText = Part<GUIText> (car, "Position");
		car.transform.position = position;
		car.transform.rotation = Quaternion.LookRotation (points[0].position - position);
		movers.Add (car);
		return car;
	}

	static Type Script (string name) { return typeof(MyCar).Assembly.GetType (name); }

	public static GameObject Make (string name, params Type[] scripts) {
		GameObject go = new GameObject (name);
		foreach (Type script in scripts)
			Add (go, script);
		return go;
	}

	public static T Add<T> (GameObject go) where T : Component { return (T)Add (go, typeof(T)); }

	static T Part<T> (GameObject parent, string name) where T : Component {
		GameObject part = new GameObject (name);
		part.transform.parent = parent.transform;
		return Add<T> (part);
	}

	// the missing art: a blank texture, skin, font, clip or material, named after its field, in each empty one
	static Component Add (GameObject go, Type script) {
		Component component = go.AddComponent (script);
		foreach (FieldInfo field in script.GetFields ()) {
			Object blank = field.FieldType.IsAssignableFrom (typeof(Texture2D)) ? new Texture2D (200, 100)
				: art.Contains (field.FieldType) ? (Object)Activator.CreateInstance (field.FieldType) : null;
			if (blank != null && field.GetValue (component) == null) {
				blank.name = field.Name;
				field.SetValue (component, blank);
			}
		}
		return component;
	}

	// one frame: time, Update, FixedUpdate, the physics' part, the triggers and OnGUI; then the level asked for
	public static void Frame (float seconds = 0.02f) {
		Time.deltaTime = seconds * Time.timeScale;
		Time.time += Time.deltaTime;
		Each ("Update");
		Each ("FixedUpdate");
		if (autopilot)
			Drive ();
		foreach (GameObject mover in movers)
			foreach (GameObject trigger in triggers) {
				bool near = mover.activeInHierarchy && (mover.transform.position - trigger.transform.position).magnitude < 2;
				if (near && inside.Add ((mover, trigger))) {
					trigger.SendMessage ("OnTriggerEnter", mover.GetComponent (typeof(Collider)), SendMessageOptions.DontRequireReceiver);
					mover.SendMessage ("OnTriggerEnter", trigger.GetComponent (typeof(Collider)), SendMessageOptions.DontRequireReceiver);
				}
				if (!near)
					inside.Remove ((mover, trigger));
			}
		Gui (new Event ());
	}

	static void Each (string message) {
		foreach (GameObject go in GameObject.all.ToArray ())
			if (go.activeInHierarchy)
				go.SendMessage (message, null, SendMessageOptions.DontRequireReceiver);
	}

	static void Gui (Event e) {
		GUI.drawn.Clear ();
		Event.current = e;
		Each ("OnGUI");
		Event.current = new Event ();
		if (Application.levelAsked != null)
			Load (Application.levelAsked);
	}

	public static void Click (Vector2 at, EventType type = EventType.MouseDown) { Gui (new Event { type = type, mousePosition = at }); }

	// clicks the middle of what the last frame showed with that text
	public static void Click (string shown) {
		Rect r = GUI.drawn.First (d => d.text == shown).rect;
		Click (new Vector2 (r.x + r.width / 2, r.y + r.height / 2));
	}

	// the physics' part once Go: the throttle's torque speeds the car up, the drag slows it down, the wheels turn
	// with its speed and touch the ground, and it keeps to the track from checkpoint to checkpoint
	static void Drive () {
		MyCar car = (MyCar)Object.FindObjectOfType (typeof(MyCar));
		if (car == null || !MyCar.Go)
			return;
		float speed = (car.rigidbody.velocity.magnitude + car.FrontLeftWheel.motorTorque / 50 * Time.deltaTime) * (1 - car.rigidbody.drag * Time.deltaTime);
		Transform point = car.checkPointArray[nextPoint];
		if (point.position != car.transform.position)
			car.transform.rotation = Quaternion.LookRotation (point.position - car.transform.position);
		car.transform.position = Vector3.MoveTowards (car.transform.position, point.position, speed * Time.deltaTime);
		if (car.transform.position == point.position)
			nextPoint = (nextPoint + 1) % car.checkPointArray.Length;
		car.rigidbody.velocity = car.transform.forward * Math.Max (speed, 0);
		foreach (WheelCollider wheel in new[] { car.FrontLeftWheel, car.FrontRightWheel, car.RareLeftWheel, car.RareRightWheel })
			wheel.rpm = speed * 60 / (2 * (float)Math.PI * wheel.radius);
		car.SendMessage ("OnCollisionStay", new Collision { contacts = new[] { new ContactPoint { thisCollider = car.FrontLeftWheel } } });
	}
}
