/*
 * Switches the shadow distance between 250 and its start value when a Player Car leaves this
 * trigger.
 */
using UnityEngine;

public class Exit_1 : MonoBehaviour {

	private float exit1;


	void Start () 
	{
		// Captured once, so later changes to the setting don't move this baseline.
		exit1 = QualitySettings.shadowDistance;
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
		if(QualitySettings.shadowDistance == exit1)
			QualitySettings.shadowDistance = 250;
		else if(QualitySettings.shadowDistance == 250)
			QualitySettings.shadowDistance = exit1;
	}


}
