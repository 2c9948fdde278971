/*
 * Writes the left and right players' scores into two UI Text labels on the rematch panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RematchPanel : MonoBehaviour
{
    public GameObject leftScoreText;
    public GameObject rightScoreText;

    public void SetupWithScores(int left, int right)
    {
        leftScoreText.GetComponent<Text>().text = left.ToString();
        rightScoreText.GetComponent<Text>().text = right.ToString();
    }
}
