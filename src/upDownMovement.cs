/*
 * Moves the object up and down between its start height and a higher child named "limit", at a
 * random whole-number speed chosen once in Start.
 */
using UnityEngine;

public class upDownMovement : MonoBehaviour {
	private Vector3 startPos;
	private Vector3 endPos;
	private int speed;
	public int minSpeed = 5;
	public int maxSpeed = 5;
	private int moveDir = 1;


	// Use this for initialization
	void Start () {
		startPos = transform.position;
		endPos = transform.Find("limit").transform.position;

		// The integer Random.Range excludes max but returns min when they are equal, so 5 and 5
		// gives 5, and 5 and 7 gives 5 or 6.
		speed = Random.Range (minSpeed,maxSpeed);
	}
	
	// Update is called once per frame
	void Update () {
		// Unlike the hoop, the limit here is the upper bound. An overshoot is clamped back and the
		// direction reverses.
		if (transform.position.y > endPos.y) {
			moveDir = 0;
			transform.position = new Vector3 (transform.position.x, endPos.y, transform.position.z);
		} else if (transform.position.y < startPos.y) {
			moveDir = 1;
			transform.position = new Vector3 (transform.position.x, startPos.y, transform.position.z);
		}

		if (moveDir == 0) {
			transform.position = new Vector3 (transform.position.x, transform.position.y - (speed * Time.deltaTime), transform.position.z);
		} else {
			transform.position = new Vector3 (transform.position.x, transform.position.y + (speed * Time.deltaTime), transform.position.z);
		}
	}
}
