using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Unity's state is static: each test starts from a clean stand-in, and plays Unity's part through the example's
public abstract class UnityTest {
	/// <summary>
	/// Captures console lines such as the Chartboost requests.
	/// </summary>
	protected StringWriter output = new StringWriter ();

	protected UnityTest () {
		GameObject.all.Clear ();
		AudioSource.played.Clear ();
		PlayerPrefs.DeleteAll ();
		Input.axes.Clear ();
		Time.time = 0;
		Time.timeScale = 1;
		Screen.width = 1024;
		Screen.height = 768;
		QualitySettings.shadowDistance = 150;
		Application.levels = Game.Levels;
		Game.autopilot = false;
		Console.SetOut (output);
	}

	protected static string[] Shown () { return GUI.drawn.Select (d => d.text).ToArray (); }

	/// <summary>
	/// Going through object lets the cast reach any T.
	/// </summary>
	protected static T Find<T> () { return (T)(object)UnityEngine.Object.FindObjectOfType (typeof(T)); }

	protected static void Near (Vector3 expected, Vector3 actual) { Assert.True ((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

	// the main menu, from the splash
	protected static void Menu () {
		Game.Load ("Splash");
		Game.Frame ();
	}

	// the track of the race, loaded and started
	protected static MyCar Race (int laps = 3) {
		// The lap count must be stored before the scene loads and reads it.
		PlayerPrefs.SetInt ("NumberofLap", laps);
		Menu ();
		Game.Load ("CarScene");
		return Find<MyCar> ();
	}

	protected static MyCar Go (int laps = 3) {
		MyCar car = Race (laps);
		while (!MyCar.Go)
			Game.Frame (0.5f);
		return car;
	}

	// moves the car to each named trigger in turn, a frame at each
	protected static void Drive (Component car, params string[] triggers) {
		foreach (string name in triggers) {
			// First throws if no object has that name.
			car.transform.position = GameObject.all.First (g => g.name == name).transform.position;
			Game.Frame ();
		}
	}
}
