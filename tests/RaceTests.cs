/*
 * Plays races through the shared helpers Race, Go and Drive. It covers a full game, car selection,
 * the countdown and driving physics, laps, results and payouts, checkpoints and the wrong-way
 * alert, opponent driving, pause, and crash and skid sounds. Much race state is static on MyCar,
 * FinishLineScript and the AI_Script classes, so tests set those fields directly to stage
 * standings. Results are read from GUI items drawn at x 120 for names and x 420 for times.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : UnityTest {

	[Fact]
	public void AWholeGamePlaysFromTheSplashThroughARaceToTheResultsTheMenuAndTheCredits () {
		PlayerPrefs.SetInt ("CarNumber", 4);
		PlayerPrefs.SetInt ("SelectedTrack", 1);
		Assert.True (Game.Play ());
		Assert.Equal ("MainMenu", Game.level);
		// Prefs start empty, so the played game is expected to end with exactly 1500 coins and one
		// win.
		Assert.Equal ((1500, 1), (PlayerPrefs.GetInt ("Toatal Coins"), PlayerPrefs.GetInt ("Race Wins")));
		Assert.Contains ("Chartboost: more apps asked at Default", output.ToString ());
	}

	[Fact]
	public void OnlyTheChosenCarRaces () {
		PlayerPrefs.SetInt ("CarNumber", 3);
		Race ();
		Assert.Equal (new[] { "Car 3" }, GameObject.all.Where (g => g.tag == "Player Car" && g.activeSelf).Select (g => g.name));
		Assert.Equal ("Car 3", Find<MyCar> ().name);
	}

	[Fact]
	public void CountdownThenGoThenThrottleSteeringGearsPitchDragAndSpeed () {
		MyCar car = Race ();
		List<string> countdown = new List<string> ();
		while (!MyCar.Go) {
			Game.Frame (0.5f);
			if (countdown.LastOrDefault () != car.Text.text)
				countdown.Add (car.Text.text);
		}
		// Half-second frames catch each countdown text once, and the loop ends at Go, after the
		// text has cleared to empty.
		Assert.Equal (new[] { "0", "1", "2", "3", "Go!", "" }, countdown);
		Input.axes["Horizontal"] = -1;
		Game.Frame ();
		// Full left input steers the front-right wheel to -15 degrees, and motor torque starts at
		// 400 over 4.31.
		Assert.Equal (400 / 4.31f, car.FrontLeftWheel.motorTorque, 2);
		Assert.Equal (-15, car.FrontRightWheel.steerAngle);
		car.FrontLeftWheel.rpm = car.FrontRightWheel.rpm = 800;
		car.SendMessage ("OnCollisionStay", new Collision { contacts = new[] { new ContactPoint { thisCollider = car.FrontLeftWheel } } });
		MyCar.carPosition = 76;
		car.rigidbody.velocity = new Vector3 (0, 0, 45);
		Game.Frame ();
		// With the wheels grounded at 800 rpm, the divisor drops to 2.71 and the engine pitch is
		// 800 × 4.31 / 3000 + 0.25, about 1.399; drag reads 1.4 and the speed text 100.
		Assert.Equal (400 / 2.71f, car.FrontLeftWheel.motorTorque, 2);
		Assert.Equal (800 * 4.31f / 3000 + 0.25f, Music.car_SoundPitch, 3);
		Assert.Equal (1.4f, car.rigidbody.drag);
		Assert.Equal ("100", car.speedKm.text);
	}

	[Fact]
	public void LapsCountOnlyPastTheMidTrackTriggerAndTheLastEndsTheRaceWithAnAd () {
		MyCar car = Go (2);
		Drive (car, "Lap CheckPoint", "Finish Line");
		// Without the Mid-track trigger, crossing the finish line counts no lap.
		Assert.Equal (0, FinishLineScript.Laps);
		Drive (car, "Mid-track", "Lap CheckPoint", "Finish Line");
		Assert.Equal (1, FinishLineScript.Laps);
		Assert.Equal ("1", car.LapCount.text);
		Assert.Contains ("/2", Shown ());
		Assert.DoesNotContain ("MAIN MENU", Shown ());
		Drive (car, "Mid-track", "Lap CheckPoint", "Finish Line");
		// The second of two laps ends the race: an interstitial is requested and the MAIN MENU
		// button appears.
		Assert.Contains ("Chartboost: interstitial asked at Default", output.ToString ());
		Assert.Contains ("MAIN MENU", Shown ());
	}

	[Theory]
	[InlineData (0, 1500, 1)]
	[InlineData (1, 700, 0)]
	[InlineData (2, 500, 0)]
	[InlineData (4, 200, 0)]
	public void ResultsRankThePlayerPayByPlaceAndMainMenuUnlocksTheNextTrack (int ahead, int coins, int wins) {
		MyCar car = Go (1);
		Game.Frame (10);
		// A zero finish time marks an opponent as unfinished; the first `ahead` opponents finish
		// at 5 to 8 seconds, before the player's 10.
		AI_Script.RaceFinishTime = ahead > 0 ? 5 : 0;
		AI_Script1.RaceFinishTime = ahead > 1 ? 6 : 0;
		AI_Script2.RaceFinishTime = ahead > 2 ? 7 : 0;
		AI_Script3.RaceFinishTime = ahead > 3 ? 8 : 0;
		Drive (car, "Mid-track", "Lap CheckPoint", "Finish Line");
		string[] names = GUI.drawn.Where (d => d.rect.x == 120).Select (d => d.text).ToArray ();
		Assert.Equal (new[] { "Alex", "Sam", "Jordan", "Casey" }.Take (ahead).Append ("Player"), names.Take (ahead + 1));
		Assert.Equal (5, names.Length);
		Assert.Equal (ahead > 0 ? "00:05:00" : "00:10:", GUI.drawn.First (d => d.rect.x == 420).text.Substring (0, ahead > 0 ? 8 : 6));
		// Pay follows place: first gets 1500 and one win, second 700, third 500 and fifth 200.
		Assert.Equal ((coins, wins), (PlayerPrefs.GetInt ("Toatal Coins"), PlayerPrefs.GetInt ("Race Wins")));
		Game.Click ("MAIN MENU");
		// Leaving through MAIN MENU sets the second-track pref and reaches the menu through the
		// loading screen.
		Assert.Equal (1, PlayerPrefs.GetInt ("2ndTrack"));
		Assert.Equal ("MainMenu", Loading.levelName);
		Assert.Equal ("MainMenu", Game.level);
	}

	[Fact]
	public void OpponentsThatFinishInTheSameFrameAreAllRanked () {
		MyCar car = Go (1);
		Game.Frame (10);
		AI_Script.RaceFinishTime = AI_Script1.RaceFinishTime = AI_Script2.RaceFinishTime = AI_Script3.RaceFinishTime = 6;
		Drive (car, "Mid-track", "Lap CheckPoint", "Finish Line");
		string[] names = GUI.drawn.Where (d => d.rect.x == 120).Select (d => d.text).ToArray ();
		// All four share finish time 6, so all rank ahead of the player; sorting leaves their
		// order among themselves unchecked.
		Assert.Equal (new[] { "Alex", "Casey", "Jordan", "Sam" }, names.Take (4).OrderBy (n => n));
		Assert.Equal ("Player", names[4]);
	}

	[Fact]
	public void CheckpointsMoveTheCarsPlaceSteerWrongWayTheResetAndTheWayBackOnTrack () {
		MyCar car = Go ();
		Drive (car, "Waypoint 0", "Waypoint 1", "Waypoint 2");
		// Three waypoints in order give checkpoint index 2 and position indicator 3.
		Assert.Equal ((2, 3), (MyCar.currentCheckpoint, MyCar.carPositionIndicator));
		Transform point = car.checkPointArray[2];
		car.transform.rotation = Quaternion.LookRotation (-point.forward);
		Game.Frame ();
		Assert.Equal ("Wrong Way", car.Alert.text);
		// This point is the reset button, which turns the car to face the checkpoint's forward.
		Game.Click (new Vector2 (990, 480));
		Near (point.forward, car.transform.forward);
		Game.Frame ();
		Assert.Equal ("", car.Alert.text);
		car.transform.position = new Vector3 (500, 0, 500);
		car.SendMessage ("OnTriggerEnter", Game.Make ("TerrainAndTrees", typeof(Collider)).GetComponent (typeof(Collider)));
		// Touching TerrainAndTrees moves the car back to the last checkpoint.
		Near (point.position, car.transform.position);
		car.transform.rotation = Quaternion.Euler (0, 90, 60);
		car.SendMessage ("resetCar");
		// resetCar keeps the 90-degree heading, forward along +x, and drops the 60-degree roll.
		Near (new Vector3 (1, 0, 0), car.transform.forward);
		Near (Vector3.up, car.transform.up);
	}

	[Fact]
	public void PositionComparesTheCheckpointsPassedWithTheOpponentsWaypoints () {
		MyCar car = Go ();
		string[] expected = { "5/5", "4/5", "3/5", "2/5", "1/5" };
		for (int i = 0; i < 5; i++) {
			// Opponents sit at 8, 2, 6 and 4. Indicator 1 trails all four, giving 5/5; indicator 3
			// beats only 2, giving 4/5; and so on to 9, which leads at 1/5.
			MyCar.carPositionIndicator = 2 * i + 1;
			(AI_Script.carPosition, AI_Script1.carPosition, AI_Script2.carPosition, AI_Script3.carPosition) = (8, 2, 6, 4);
			Game.Frame ();
			Assert.Equal (expected[i], car.CarPositionText.text);
		}
	}

	[Fact]
	public void OpponentsWaitForGoThenDriveTheWaypointsInTurnCountingThem () {
		MyCar car = Race ();
		AI_Script ai = Find<AI_Script> ();
		Vector3 start = ai.transform.position;
		Game.Frame ();
		Assert.Equal (start, ai.transform.position);
		while (!MyCar.Go)
			Game.Frame (0.5f);
		for (int i = 0; i < 9; i++) {
			while (AI_Script.carPosition == i)
				Game.Frame ();
			// Waypoints wrap after eight, so the ninth target is waypoint 0 again, while the
			// position count keeps rising to 9.
			Near (car.checkPointArray[i % 8].position, ai.transform.position);
			Assert.Equal (i + 1, AI_Script.position);
		}
	}

	[Fact]
	public void AnOpponentsLastLapKeepsThePlayersClockAndTheResultsStopThemAll () {
		MyCar car = Go (1);
		Game.Frame (3);
		AI_Script ai = Find<AI_Script> ();
		Drive (ai, "Finish Line", "Lap CheckPoint", "Finish Line");
		// An opponent that finishes its one lap records the player's running time as its finish
		// time.
		Assert.Equal (car.timeCount, AI_Script.RaceFinishTime);
		Game.Frame (3);
		AI_Script.position = 100;
		AI_Script1.position = 120;
		Drive (car, "Mid-track", "Lap CheckPoint", "Finish Line");
		string[] names = GUI.drawn.Where (d => d.rect.x == 120).Select (d => d.text).ToArray ();
		Assert.Equal (new[] { "Alex", "Player", "Sam" }, names.Take (3));
		string[] times = GUI.drawn.Where (d => d.rect.x == 420).Select (d => d.text).ToArray ();
		// The unfinished opponent at position 120 gets an estimated time, the player's time plus
		// (124.2 - 120) + 0.02, shown as minutes:seconds:hundredths.
		float estimate = car.timeCount + ((124.2f - 120) + 0.02f);
		Assert.Equal (string.Format ("{0:00}:{1:00}:{2:00}", (int)(estimate / 60), (int)(estimate % 60), (int)(estimate * 100 % 100)), times[2]);
		Vector3[] at = GameObject.all.Where (g => g.tag.StartsWith ("EnemyCar")).Select (g => g.transform.position).ToArray ();
		Game.Frame ();
		// Once the results show, no opponent moves.
		Assert.Equal (at, GameObject.all.Where (g => g.tag.StartsWith ("EnemyCar")).Select (g => g.transform.position));
	}

	[Fact]
	public void PauseStopsTheRaceAndResumeGivesBackTimeAndTheEngine () {
		MyCar car = Go ();
		Game.Frame ();
		Assert.Contains ("/3", Shown ());
		// This point is the pause button; a frozen clock and the hidden /3 lap text show the
		// pause.
		Game.Click (new Vector2 (30, 480));
		Game.Frame ();
		float time = Time.time;
		Game.Frame ();
		Assert.Equal (time, Time.time);
		Assert.DoesNotContain ("/3", Shown ());
		Game.Click ("RESUME");
		Game.Frame ();
		Assert.True (Time.time > time);
		Assert.Contains ("/3", Shown ());
		Music music = Find<Music> ();
		// Resuming restores the engine volume to 1.
		Assert.Equal (1, music.gameObject.GetComponentsInChildren (typeof(AudioSource)).Cast<AudioSource> ().Last (s => s.clip == music.car_Sound).volume);
	}

	[Fact]
	public void ACrashSoundsLouderForAHarderMoreHeadOnHit () {
		MyCar car = Race ();
		float Crash (float speed, Vector3 normal) {
			car.SendMessage ("OnCollisionEnter", new Collision { relativeVelocity = new Vector3 (0, 0, speed), contacts = new[] { new ContactPoint { normal = normal } } });
			Assert.Equal ("crashSound", AudioSource.played.Last ().clip.name);
			return AudioSource.played.Last ().volume;
		}
		float[] volumes = { 0.5f, Crash (2, Vector3.up), Crash (10, Vector3.up), Crash (10, -Vector3.forward), Crash (30, -Vector3.forward) };
		// Matching its own sorted distinct values means the volumes rise strictly: harder and more
		// head-on hits sound louder, topping out at 1.
		Assert.Equal (volumes.Distinct ().OrderBy (v => v), volumes);
		Assert.Equal (1, volumes[4]);
	}

	[Fact]
	public void ASkidSoundsOnceAtItsStartPastSkidAtAndAnySlipSkidsUnderHardBraking () {
		MyCar car = Go ();
		int Skids () { return AudioSource.played.Count (p => p.clip.name == "skidSoundClip"); }
		// A sideways slip of 5 stays under the skid threshold, while 20 passes it, and the skid
		// sounds only at its start, once across two frames.
		car.RareLeftWheel.groundHit.sidewaysSlip = 5;
		Game.Frame ();
		Assert.Equal (0, Skids ());
		car.RareLeftWheel.groundHit.sidewaysSlip = 20;
		Game.Frame ();
		Game.Frame ();
		Assert.Equal (1, Skids ());
		car.RareLeftWheel.groundHit.sidewaysSlip = 5;
		car.rigidbody.velocity = new Vector3 (0, 0, 20);
		car.SendMessage ("OnCollisionStay", new Collision { contacts = new[] { new ContactPoint { thisCollider = car.FrontLeftWheel } } });
		Game.Frame ();
		// Braking at this point while grounded at speed 20 lights the brake lights and skids even
		// with a slip of 5.
		Game.Click (new Vector2 (80, 650));
		Assert.Equal (1, car.brakeLights.GetFloat ("_Intensity"));
		Game.Frame ();
		Assert.Equal (2, Skids ());
	}
}
