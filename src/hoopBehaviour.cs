/*
 * Moving hoop that bounces vertically between its start height and a lower child named "limit",
 * and counts balls that enter its "hoopCollider" trigger. A ball scores only while gameManager
 * reports play and only when it isn't rising. A ball from the hoop's own owner scores 2 and
 * triggers Humilliation. Each accepted ball is retired through GoAway and the hoop picks a new
 * speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class hoopBehaviour : MonoBehaviour {

	public GameObject scoreText;
	public GameObject owner;
	public GameTime gameManager;
	public int score = 0;

	private Vector3 startPos;
	private Vector3 endPos;
	private float speed;
	public float minSpeed = 5f;
	public float maxSpeed = 5f;
	private int moveDir = 1;

	void Start () {
		startPos = transform.position;
		endPos = transform.Find("limit").transform.position;
		gameManager = GameObject.Find ("gameManager").gameObject.GetComponent<GameTime>();

		GenerateNewSpeed ();
		IncrementScore (false);
	}

	private void GenerateNewSpeed() {
		// The float range includes both ends, so the default 5 and 5 always gives 5.
		speed = Random.Range(minSpeed, maxSpeed);
	}

	void Update () {
		// An overshoot past either bound is clamped back before reversing, so the hoop stays
		// within the two heights.
		if (transform.position.y < endPos.y) {
			moveDir = 1;
			transform.position = new Vector3 (transform.position.x, endPos.y, transform.position.z);
		} else if (transform.position.y > startPos.y) {
			moveDir = 0;
			transform.position = new Vector3 (transform.position.x, startPos.y, transform.position.z);
		}

		if (moveDir == 0) {
			// Example: speed 5 at 60 fps moves about 0.083 units per frame.
			transform.position = new Vector3 (transform.position.x, transform.position.y - (speed * Time.deltaTime), transform.position.z);
		} else {
			transform.position = new Vector3 (transform.position.x, transform.position.y + (speed * Time.deltaTime), transform.position.z);
		}
	}

	void SetScoreText() {
		scoreText.GetComponent<Text>().text = score.ToString();
	}

	void IncrementScore(bool doubleScore) {
		if (!gameManager.IsPlaying ()) {
			return;
		}
		if (doubleScore) {
			score += 2;
			gameManager.Humilliation ();
		} else {
			score++;
		}
		SetScoreText();
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag != "hoopCollider") {
			return;
		}
		// The trigger belongs to a child of the ball, so ballBehaviour is looked up on the
		// collider's parent.
		ballBehaviour ball = other.transform.parent.gameObject.GetComponent<ballBehaviour>() ;
		if (ball && ball.IsValidBall()) {
			bool doubleScore = owner == ball.owner;

			// A ball passing upward is still retired and plays the sound, but doesn't score.
			if (ball.GetComponent<Rigidbody2D> ().velocity.y <= 0) {
				IncrementScore(doubleScore);
			}
			ball.GoAway (true);
			AudioSource audio = GetComponent<AudioSource>();
			AudioManager.playSound(audio,audio.clip);
			GenerateNewSpeed();
		}
	}

	public int GetScore() {
		return score;
	}

	/// <summary>
	/// Reset clears the score and speed but leaves the hoop's position alone.
	/// </summary>
	public void Reset() {
		score = 0;
		SetScoreText ();
		GenerateNewSpeed ();
	}
}
