/*
 * In the editor, draws a radius-1 sphere at every Transform beneath this object, its own included,
 * to show waypoints.
 */
using UnityEngine;

[System.Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour {


	void OnDrawGizmos () {


		Component[] childTransforms = gameObject.GetComponentsInChildren (typeof(Transform));
		foreach (Transform childTransform in childTransforms) {

			Gizmos.DrawSphere (childTransform.position, 1);
		}

	}

}
