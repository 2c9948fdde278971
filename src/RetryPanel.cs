/*
 * Fills the retry panel after a loss by comparing the current win streak with the best stored in
 * EncryptedPlayerPrefs under "winStreak", and sends the retry button to the HUD's ad flow.
 */
using UnityEngine;
using UnityEngine.UI;

public class RetryPanel : MonoBehaviour
{
    public GameObject gameNumber;
    public GameObject bestStreakText;
    public GameObject leftForbestStreakText;
    
    public GameObject retryButton;
	
	public GameHUD hud;
    
	private void Start () {
		// Replaces any inspector-assigned hud with the GameHUD on the object named Main Camera.
		hud = GameObject.Find ("Main Camera").GetComponent<GameHUD> ();
	}
	
    public void Setup()
    {
        int bestStreak = EncryptedPlayerPrefs.GetInt("winStreak");
        int winStreak = GameProperties.winStreak;

        if (winStreak >= bestStreak){
			// new record
            bestStreakText.SetActive(true);
            leftForbestStreakText.SetActive(false);
            SetGameNumber(winStreak);
        }else{
            bestStreakText.SetActive(false);
            leftForbestStreakText.SetActive(true);
            // Shows how many games remain to beat the record: best 5 and current 2 gives 4.
            SetGameNumber(bestStreak - winStreak + 1);
        }
        retryButton.GetComponent<Button>().interactable = true;
    }

    private void SetGameNumber(int num)
    {
        gameNumber.GetComponent<Text>().text = num.ToString();
    }

    public void RetryPressed()
    {
        // The button stays disabled until Setup runs again, so a second tap does not call WatchAd
        // meanwhile.
        retryButton.GetComponent<Button>().interactable = false;
		hud.WatchAd ();
    }
}
