using UnityEngine;

/// <summary>
/// Menu backdrop version of GameTime: places both players and skips game logic.
/// </summary>
public class menuGame : GameTime {

	// Use this for initialization
	public override void Start () {
		player1.SetupForLeftCourtSide ();
		player2.SetupForRightCourtSide ();		
	}
	
	// Update is called once per frame
	public override void Update () {
	}

	public override void DidHideAd() {
	}
}
