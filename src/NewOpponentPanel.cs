/*
 * Writes a game number with its English ordinal suffix into a Text component on the assigned
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewOpponentPanel : MonoBehaviour {

    public GameObject gameNumberText;
    
	public void SetupWithGameNumber(int gameNum)
    {
        int lastDigit = gameNum % 10;
        int lastTwoDigits = gameNum % 100;
        // Teens take "th": for 112, lastTwoDigits is 12, so lastDigit is forced to 0 instead of 2.
        if (lastTwoDigits >= 11 && lastTwoDigits <= 13)
            lastDigit = 0;
        string digit = "th";
        switch (lastDigit)
        {
            case 1:
                digit = "st";
                break;
            case 2:
                digit = "nd";
                break;
            case 3:
                digit = "rd";
                break;
            default:
                digit = "th";
                break;
        }
        gameNumberText.GetComponent<Text>().text = gameNum.ToString() + digit;
    }
}
