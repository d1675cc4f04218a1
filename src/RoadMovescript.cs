using UnityEngine;

public class RoadMovescript : MonoBehaviour {

	private float moveSpeed = -1.5f;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		transform.Translate (new Vector3(1f*Time.deltaTime* moveSpeed, 0, 0));

		// Moves left 1.5 units per second; past -7.75 it jumps to x 7.9, also resetting y and z.
		if(transform.position.x < -7.75) {
			transform.position = new Vector3(7.9f, -2.4f, 0);   
		}
	}
}
