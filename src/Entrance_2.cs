/*
 * Flips the shared shadow distance between 250 and the value seen at start each time the Player
 * Car exits this trigger.
 */
using UnityEngine;

public class Entrance_2 : MonoBehaviour {

	private float entrance1;


	// Use this for initialization
	void Start () 
	{
		entrance1 = QualitySettings.shadowDistance;
	}
	
	void Update () 
	{
	}
	void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player Car"))
				MakeShadowChange();
	}

	public void MakeShadowChange()
	{
		// The comparisons are exact float comparisons, and any other current value leaves the
		// setting alone.
		if(QualitySettings.shadowDistance == entrance1)
			QualitySettings.shadowDistance = 250;
		else if(QualitySettings.shadowDistance == 250)
			QualitySettings.shadowDistance = entrance1;
	}


}
