using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the score of the last game. The Text must be on the child at index 6.
/// </summary>
public class GameOverUI : MonoBehaviour
{
    void Start()
    {
        // Set the text on Scene load...;
        SetScoreText();
    }

    // For setting the text...
    public void SetScoreText()
    {
        // Getting the component of the child which contains the reference to the text field...
        Text scoreText = transform.GetChild(6).GetComponent<Text>();
        // Assigning the text...
        scoreText.text = GameManager.instance.score.ToString();
    }
}
