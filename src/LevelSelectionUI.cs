using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionUI : MonoBehaviour
{
    // To store the array of buttons across the entire level selection scene...
    public Button[] buttons;

    // To store array of texts across the entire level selection scene...
    public Text[] scoreText;

    void Start()
    {
        // Call the method to set total score while we load the scene...
        UpdateScoreText();
    }

    // Since we have three different buttons depending upon the difficulty, we want to initialise our score index and set the difficulty on button click
    // then allow the method to move to the respective scene...
    public void Easy()
    {
        // scoreIndex picks the scorePerLevel slot: 0 for Easy, 1 for Normal, 2 for Hard. Keep it
        // in step with the difficulty set on the next line.
        GameManager.instance.scoreIndex = 0;
        GameManager.instance.dificulty = GameManager.Difficulty.Easy;
        LoadLevel();
    }

    public void Normal()
    {
        GameManager.instance.scoreIndex = 1;
        GameManager.instance.dificulty = GameManager.Difficulty.Normal;
        LoadLevel();
    }

    public void Hard()
    {
        GameManager.instance.scoreIndex = 2;
        GameManager.instance.dificulty = GameManager.Difficulty.Hard;
        LoadLevel();
    }

    void UpdateScoreText()
    {
        
        // scoreText must not have more entries than scorePerLevel, which has 3.
        for (int i = 0; i < scoreText.Length; i++)
        {
            scoreText[i].text = GameManager.instance.scorePerLevel[i] + "/9151";
        }
       
    }

    // This method loads the scene level if the user has atleast one coin, which reduces the coin by 10 on scene load...
    void LoadLevel()
    {
        // Entry needs a positive coin balance and costs 10 coins; with no coins the button does
        // nothing.
        if (GameManager.instance.coins > 0)
        {
            GameManager.instance.coins -= 10;
            // Destroy the ad banner on scene change...
            AdManager.instance.DestroyAd();
            // Scenes are loaded by build index, so their order in the build settings must stay
            // fixed.
            SceneManager.LoadScene(4);
        }
    }
}
