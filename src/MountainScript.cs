using UnityEngine;

public class MountainScript : MonoBehaviour {

	public float scrollSpeed;
	public float tileSizeX;
	private Vector3 startPosition;

	void AddBackground() {

	}



	// Use this for initialization
	void Start () {
		startPosition = transform.position;
	
	}
	
	// Update is called once per frame
	void Update () {
		// Repeat wraps the offset into [0, tileSizeX): speed 2, tile 10, time 6 gives 12, wrapped
		// to 2.
		float newPosition = Mathf.Repeat (Time.time * scrollSpeed, tileSizeX);
		transform.position = startPosition + Vector3.left * newPosition;
	}
}
