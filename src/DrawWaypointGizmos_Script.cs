using UnityEngine;

[System.Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour {


	void OnDrawGizmos () {


		Component[] T_ChildTransfrom = gameObject.GetComponentsInChildren (typeof(Transform));
		Transform childTransform;
		foreach (Transform childTransform_loopVariable in T_ChildTransfrom) {

			childTransform = childTransform_loopVariable;
			Gizmos.DrawSphere (childTransform.position, 1);
		}

	}

}
