/*
 * Checks small components one at a time: a wheel model following its collider, tunnel triggers
 * that switch the shadow distance, a self-destroy timer, waypoint gizmos and a sprite-sheet
 * animation. Each test builds bare objects with Game.Make or Game.Add, sends Unity messages or
 * advances frames, and reads back transforms, quality settings, drawn gizmos or material texture
 * offsets.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests : UnityTest {

	[Fact]
	public void AWheelModelFollowsItsColliderAndTurnsWithItsRpm () {
		WheelCollider wheel = Game.Add<WheelCollider> (new GameObject ("Wheel"));
		wheel.transform.position = new Vector3 (2, 1, 0);
		(wheel.suspensionDistance, wheel.steerAngle, wheel.rpm) = (0.2f, 30, 60);
		CarWheel model = Game.Add<CarWheel> (new GameObject ("Wheel Model"));
		model.CorrespondingCollider = wheel;
		Game.Frame (0.25f);
		// The model sits at the collider's position lowered by the 0.2 suspension distance, y 1 to
		// 0.8, and faces along the 30-degree steer angle.
		Near (new Vector3 (2, 0.8f, 0), model.transform.position);
		Near (Quaternion.Euler (0, 30, 0) * Vector3.forward, model.transform.forward);
		Game.Frame (0.25f);
		// 60 rpm is 360 degrees a second, so a 0.25-second frame rolls the model a quarter turn,
		// 90 degrees about its axle, which shows after the second frame.
		Near (Quaternion.Euler (90, 30, 0) * Vector3.forward, model.transform.forward);
	}

	[Fact]
	public void LeavingATunnelTriggerSwitchesTheShadowDistanceBetweenItsFirstValueAnd250 () {
		QualitySettings.shadowDistance = 70;
		GameObject car = Game.Make ("Car", typeof(Collider)), enemy = Game.Make ("Enemy", typeof(Collider));
		car.tag = "Player Car";
		foreach (Type tunnel in new[] { typeof(Entrance_1), typeof(Entrance_2), typeof(Exit_1), typeof(Exit_2) }) {
			GameObject trigger = Game.Make (tunnel.Name, tunnel);
			trigger.SendMessage ("Start");
			// Only the Player Car tag counts: the enemy's exit keeps 70, and each car exit toggles
			// between the value read at Start and 250.
			trigger.SendMessage ("OnTriggerExit", enemy.GetComponent (typeof(Collider)));
			Assert.Equal (70, QualitySettings.shadowDistance);
			trigger.SendMessage ("OnTriggerExit", car.GetComponent (typeof(Collider)));
			Assert.Equal (250, QualitySettings.shadowDistance);
			trigger.SendMessage ("OnTriggerExit", car.GetComponent (typeof(Collider)));
			Assert.Equal (70, QualitySettings.shadowDistance);
		}
	}

	[Fact]
	public void AnObjectGoesAfterDestroyAfterSeconds () {
		GameObject smoke = Game.Make ("Smoke", typeof(DestroyTimerScript));
		// The object is still present after 4 seconds and gone once 5 have passed.
		Game.Frame (4);
		Assert.Contains (smoke, GameObject.all);
		Game.Frame (1);
		Assert.DoesNotContain (smoke, GameObject.all);
	}

	[Fact]
	public void WaypointGizmosDrawASphereAtTheHolderAndEachWaypoint () {
		GameObject holder = Game.Make ("Waypoints", typeof(DrawWaypointGizmos_Script));
		foreach (Vector3 at in new[] { new Vector3 (1, 0, 0), new Vector3 (0, 0, 5) })
			new GameObject ("Waypoint") { transform = { parent = holder.transform, position = at } };
		GUI.drawn.Clear ();
		holder.SendMessage ("OnDrawGizmos");
		Assert.Equal (new[] { "sphere (0.0, 0.0, 0.0)", "sphere (1.0, 0.0, 0.0)", "sphere (0.0, 0.0, 5.0)" }, Shown ());
	}

	[Fact]
	public void TheSpriteIsPlacedForTheScreenShowsItsFramesInTurnAndHidesOnAnUnknownScreen () {
		Screen.width = 800;
		GameObject sprite = Game.Make ("Sprite", typeof(Renderer), typeof(SpriteAnimation));
		sprite.SendMessage ("Start");
		Near (new Vector3 (-13.27549f, -10.22759f, -11.69556f), sprite.transform.localPosition);
		Near (new Vector3 (0.1175097f, 0.05862383f, 0.1160169f), sprite.transform.localScale);
		Game.Frame (0.25f);
		// The texture scale of 0.25 gives a 4 by 4 frame grid, and the offset steps to another
		// cell as time passes.
		Assert.Equal (new Vector2 (0.5f, 0.75f), sprite.renderer.material.GetTextureOffset ("_MainTex"));
		Game.Frame (0.5f);
		Assert.Equal (new Vector2 (0.75f, 0.5f), sprite.renderer.material.GetTextureOffset ("_MainTex"));
		Assert.Equal (new Vector2 (0.25f, 0.25f), sprite.renderer.material.GetTextureScale ("_MainTex"));
		Screen.width = 1000;
		GameObject other = Game.Make ("Sprite", typeof(Renderer), typeof(SpriteAnimation));
		other.SendMessage ("Start");
		// A screen width of 1000, unlike 800, deactivates the sprite.
		Assert.False (other.activeSelf);
	}
}
