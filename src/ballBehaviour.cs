/*
 * Thrown ball: its trail takes the owner's tint, and it plays a sound for each ground, player or
 * hoop hit. Touching the ground or a GoAway call from a hoop marks it collided. It then stops
 * counting as a valid ball and is destroyed lifeTime seconds later.
 */
using UnityEngine;

public class ballBehaviour : MonoBehaviour {
	public GameObject owner;
	public AudioClip ballHoopSound;
	public AudioClip ballGroundSound;
	public AudioClip ballPlayerSound;
	private bool collided = false;
	public float countTimer = 0;
	public float lifeTime = 1.0f;

	void Start() {
		Material tintMaterial = GetComponent<TrailRenderer>().material;
		tintMaterial.SetColor("_Color",owner.GetComponent<PlayerController>().tint);
	}

	// Update is called once per frame
	void Update () {
		// Example: GoAway at t=10 with lifeTime 1 destroys the ball on the first frame after t=11.
		if (collided && Time.time - countTimer > lifeTime) {
			Destroy (transform.gameObject);
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == "Ground") {
			AudioManager.playSound(GetComponent<AudioSource>(), ballGroundSound);
			// Only the first ground contact starts the countdown. Later bounces play the sound but
			// don't restart the timer.
			if (!collided) {
				GoAway (false);
			}
		} else if (coll.gameObject.tag == "Player") {
			AudioManager.playSound(GetComponent<AudioSource>(), ballPlayerSound);
		} else if (coll.gameObject.tag == "Hoop") {
			AudioManager.playSound(GetComponent<AudioSource>(), ballHoopSound);
		}
	}

	public void GoAway(bool slowdown) {
		if (slowdown) {
			// Slowdown zeroes the velocity so the ball drops out of play from where it is.
			transform.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
		}
		countTimer = Time.time;
		collided = true;
	}

	public bool IsValidBall() {
		return !collided;
	}
}
