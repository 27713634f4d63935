/*
 * Destroys its GameObject once destroyAfter seconds of frame time, five by default, have
 * accumulated.
 */
using UnityEngine;

[System.Serializable]
public class DestroyTimerScript : MonoBehaviour {


	public float destroyAfter = 5;
	private float timer;



	void Start () {
		
	}
	
	void Update () {
	
		timer += Time.deltaTime;

		if (timer >= destroyAfter) {

			Destroy (gameObject);

		}



	}
}
