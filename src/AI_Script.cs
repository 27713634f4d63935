using UnityEngine;

[System.Serializable]
public class AI_Script : MonoBehaviour {


	[System.NonSerialized]
	public static float RaceFinishTime; //player's race clock when this car finished
	[System.NonSerialized]
	public static float position; //waypoints reached
	[System.NonSerialized]
	public static int carPosition; //waypoints reached, for the race position

	public Transform waypointHolder; //its children are the waypoints
	public float speed = 20;

	private int currentWaypoint;
	private bool stop;
	private MyCar controller;



	void Start () {

		RaceFinishTime = 0;
		position = 0;
		carPosition = 0;

		controller = (MyCar)FindObjectOfType (typeof(MyCar));

	}



	void Update () {

		if (MyCar.Go && !stop) {

			Transform waypoint = waypointHolder.GetChild (currentWaypoint);

			transform.rotation = Quaternion.LookRotation (waypoint.position - transform.position);
			transform.position = Vector3.MoveTowards (transform.position, waypoint.position, speed * Time.deltaTime);

			//waypoint reached, on to the next
			if (transform.position == waypoint.position) {
				carPosition++;
				position++;
				currentWaypoint = (currentWaypoint + 1) % waypointHolder.childCount;
			}

		}

	}



	void FinishTime () {

		RaceFinishTime = controller.timeCount;

	}



	public void stopCar () {

		stop = true;

	}
}
