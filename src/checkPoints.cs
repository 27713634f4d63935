using UnityEngine;

[System.Serializable]
public class checkPoints : MonoBehaviour {


	[System.NonSerialized]
	public static bool collide; //player car reached a checkpoint
	[System.NonSerialized]
	public static Transform playerTransform; //last checkpoint passed, where the car is put back on the track



	void OnTriggerEnter (Collider col){

		if (col.gameObject.tag == "Player Car") {

			MyCar controller = (MyCar)FindObjectOfType (typeof(MyCar));

			collide = true;
			playerTransform = transform;

			MyCar.currentCheckpoint = System.Array.IndexOf (controller.checkPointArray, transform);
			MyCar.carPosition = MyCar.currentCheckpoint;
			MyCar.carPositionIndicator++;

		}

	}
}
