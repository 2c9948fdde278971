/*
 * Drives one player figure: while the game is playing it pins the figure to its starting x each
 * frame, then reads touches or, for a bot, decides by timers when to jump and shoot. Physics ticks
 * refresh a grounded flag with a short downward raycast, and that flag chooses between jumping and
 * shooting. Shooting spawns a tinted ball at the anchor child and marks this object as its owner.
 * For a bot on a win streak, every shot rerolls its delays into a faster range.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {
	
	public bool isBot;
	public float botDelay;
	
	public GameObject ball;
	public Vector2 ballForce;
	public Vector2 jumpForce;
	public string jumpKey;
	public float shootDelay;
    public bool leftSide;

	 
	public Sprite[] whiteShirts;
	public Sprite[] whiteHeads;

	public Sprite[] blackShirts;
	public Sprite[] blackHeads;

	public Sprite[] arms;

	public GameObject head;
	public GameObject arm_b;
	public GameObject arm_f;
	public GameObject body;
	
	public AudioClip jumpSound;
	public AudioClip shootSound;

 
	private float launchTime = 0;
	private float jumpTime = 0;
	public float botShootDelay = 0.3f;
	private float jumpInterval = 1f;

	
	public Color tint;

	
 
	private bool isGrounded = false;


	private Vector2 startPos;
	
	public GameObject ballSprite;
	private GameTime gameManager; 
	private GameObject anchor;

	private void Start(){
		anchor = transform.Find("anchor").gameObject;
		startPos = transform.position;
		// Backdating by 100 seconds makes every cooldown check pass at once, so the first jump and
		// shot are not held back.
		launchTime = Time.time - 100;
		jumpTime = Time.time - 100;
		gameManager = GameObject.Find ("gameManager").gameObject.GetComponent<GameTime> ();
		// Replaces any inspector value of colliderHeight; FixedUpdate's ground ray is 0.65 of this
		// height.
		colliderHeight = GetComponent<BoxCollider2D> ().size.y;
	}

    public void SetupForLeftCourtSide()
    {
        SetupWithCourtSide(0);
    }

    public void SetupForRightCourtSide()
    {
        SetupWithCourtSide(1);
    }

    private void SetupWithCourtSide(int courtside)
    {
        bool isBlackTeam = false;
        // Integer Random.Range excludes its upper bound, so r is 0 to 9 and half the values pick
        // the black team. Arm sprite 1 is black and 0 white, the shirt is indexed by court side (0
        // left, 1 right), and the head is random.
        int r = Random.Range(0, 10);
        isBlackTeam = r < 5;
        arm_b.GetComponent<SpriteRenderer>().sprite = arms[isBlackTeam ? 1 : 0];
        arm_f.GetComponent<SpriteRenderer>().sprite = arms[isBlackTeam ? 1 : 0];
        Sprite[] bodySprites = (isBlackTeam) ? blackShirts : whiteShirts;
        body.GetComponent<SpriteRenderer>().sprite = bodySprites[courtside];
        Sprite[] headSprites = (isBlackTeam) ? blackHeads : whiteHeads;
        head.GetComponent<SpriteRenderer>().sprite = headSprites[Random.Range(0, headSprites.Length)];
    }

	private void Update () {
		if (gameManager.IsPlaying () == false)
			return;
		// The ball sprite appears only once shootDelay has passed since the last shot; DoAction
		// and FakeInput read its active state as "ready to shoot".
		ballSprite.SetActive (Time.time > launchTime + shootDelay);
		// Resetting x every frame keeps only the vertical motion from jumps.
		transform.position = new Vector2 (startPos.x, transform.position.y);
		if(isBot){
			FakeInput();
		}else{
			HandleInput();
		}
	}
	
	private void FixedUpdate(){
		RaycastHit2D hit = Physics2D.Raycast (transform.position, -Vector2.up, colliderHeight * 0.65f);
		isGrounded = hit.collider != null;
	}
	
	public float colliderHeight;
	/// <summary>
	/// A bot jumps when the ball is ready, it is grounded and jumpInterval plus botDelay has passed
	/// since its last jump; it shoots only in the air, at least botShootDelay after jumping and
	/// once shootDelay has passed since its last shot.
	/// </summary>
	private void FakeInput(){
		bool shouldJump = ballSprite.activeSelf;
		bool shouldShoot = isGrounded == false && Time.time - jumpTime > botShootDelay;
		if (shouldJump && isGrounded &&   Time.time > jumpTime + jumpInterval + botDelay) {
			Jump();
		}
		if (shouldShoot && Time.time > launchTime + shootDelay && Time.time - jumpTime > botShootDelay) {
			Shoot();
		}
	}
	
	private void HandleInput(){
		int i = Input.touchCount;
		if (i > 0) {
			for (int j = 0; j < i; j++) {
				Touch touch = Input.GetTouch (j);
                DetectActionWithTouchAndSide(touch, leftSide);
			}
		}
	}
    
    /// <summary>
    /// Only new touches count. With a 1080-pixel width the third is 360, so the left player takes x
    /// between 0 and 360 and the right player between 720 and 1080, both ends excluded; with one
    /// player any touch acts.
    /// </summary>
    private void DetectActionWithTouchAndSide(Touch touch, bool leftSide)
    {
		if (touch.phase == TouchPhase.Began) {
			int thirdOfScreen = Screen.width / 3;
			int xStart = leftSide ? 0 : thirdOfScreen * 2;
			int xEnd = leftSide ? thirdOfScreen : Screen.width;
      
			if ((touch.position.x > xStart && touch.position.x < xEnd) || GameProperties.numberOfPlayers == 1) {
				DoAction();
			}
		}
    }

	private void DoAction(){
		// One tap does one thing: on the ground it jumps once jumpInterval has passed, in the air
		// it shoots if the ball is ready.
		if (isGrounded && Time.time > jumpTime + jumpInterval) {
			Jump();
		} else if (isGrounded == false && ballSprite.activeSelf) {
			Shoot();
		}
	}
	
	private void Jump(){
		AudioManager.playSound(GetComponent<AudioSource>(), jumpSound);
		jumpTime = Time.time;
		transform.GetComponent<Rigidbody2D> ().AddForce (jumpForce, ForceMode2D.Impulse);
		
	}
	
	private void Shoot(){
		AudioManager.playSound(GetComponent<AudioSource>(), shootSound);
		launchTime = Time.time;
		GameObject newBall = Instantiate (ball, anchor.transform.position, transform.rotation) as GameObject;
		newBall.transform.position = new Vector3 (newBall.transform.position.x, newBall.transform.position.y, -1);
        newBall.GetComponent<SpriteRenderer>().color = tint;
		newBall.GetComponent<Rigidbody2D>().AddForce (ballForce, ForceMode2D.Impulse);
		newBall.GetComponent<ballBehaviour>().owner = this.gameObject;

		// At winStreak 3 the limits are 0.9 and 1.4 and the minimums 0.4 and 0.9, so botDelay
		// lands between 0.4 and 0.9 and shootDelay between 0.9 and 1.4. From streak 8 on, both
		// limits stay at 0.5 and the minimums at 0.2 and 0.25.
		if (isBot == true && GameProperties.winStreak > 0) {
			float decayOverWinStreakBotDelay = 0.2f;
			float decayOverWinStreakBotShootDelay = 0.2f;
			float minimumBotDecay = 0.5f;
			float botDelayLimit = Mathf.Clamp(1.5f - GameProperties.winStreak * decayOverWinStreakBotDelay, minimumBotDecay, 1.4f);
			float botShootLimit = Mathf.Clamp(2.0f - GameProperties.winStreak * decayOverWinStreakBotShootDelay, minimumBotDecay, 1.9f);
			float botDelayMin = Mathf.Clamp(botDelayLimit - minimumBotDecay, 0.2f, 1.4f);
			float botShootMin = Mathf.Clamp(botShootLimit - minimumBotDecay, 0.25f, 1.9f);
			botDelay = Random.Range (botDelayMin, botDelayLimit);
			shootDelay = Random.Range (botShootMin, botShootLimit);
		}
	}
	
	
 
	
	
	
	

}
