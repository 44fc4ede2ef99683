using System; // Importing system library.
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Singleton kept across scenes that holds coins, per-level scores, the idle timer and the
/// game-over flag.
/// </summary>
public class GameManager : MonoBehaviour
{
    // Singleton instance...
    public static GameManager instance;

    public int score;
    public int coins = 100;
    public int scoreIndex;
    public int[] scorePerLevel = new int[3];

    public bool start; // To start game after a specific duration...
    public bool gameOver; // To check if the current word is correct...
    public float clickDifference; // To store the seconds elapsed since start of the level...

    public GameObject extraCoin; // Extra coin when the word is correct...

    // Different type of difficulty...
    public enum Difficulty
    {
        Easy,
        Normal,
        Hard,
    }

    public Difficulty dificulty;

    void Awake()
    {
        // Making sure we do not have multiple instances of our game manager...
        if (!instance)
        {
            // Only the first instance is kept; DontDestroyOnLoad below keeps it alive when scenes
            // change, so coins and scores carry over.
            instance = this;
        }
        else { DestroyImmediate(transform.gameObject); }
        // using this method will not destroy the game object when we have a new scene loaded...
        DontDestroyOnLoad(instance);
    }

    /// <summary>
    /// Loading in Start means Awake has already set instance before GameState.Load writes into it.
    /// </summary>
    void Start()
    {
        // We load the game state in case we have already saved our previous game state...
        GameState.Load();
        AdManager.instance.ShowBannerAd();
    }

    void Update()
    {
        // If the game has started, we want to start the countdown...
      if (start)
        {
            // Every tap resets clickDifference to 0, so this counts time since the last tap; 7
            // seconds without a tap ends the game.
            clickDifference += Time.deltaTime;
            // If the countdown reaches 7 seconds, the game is over...
            if (clickDifference >= 7f)
            {
                start = false; // Stop incrementing the timer...
                gameOver = true; // It is an auto game over...
                clickDifference = 0f; // reset our timer...
            }
        }

        // To check if the game is over due to wrong selection or incorrec word...
        if (WordManager.instance != null)
        {
            // WordManager only exists in scenes that have one. This check also catches a finished
            // word that did not fully match.
            if (gameOver || !WordManager.instance.isCorrect)
            {
                // If game is over update our game state and save the game...
                gameOver = false;
                // Progress is saved before the game over scene is requested.
                GameState.Save();
                DisableRainingAlphabets();
                UIManager.instance.LoadGameOverScene();
            }
        }
    }

    // This is used for disabling the box collider so we cannot interact with currently rainning alphabets...
    void DisableRainingAlphabets()
    {
        GameObject [] toDestroy = GameObject.FindGameObjectsWithTag("Alphabet");

        // Check for null incase we don't have the object with tags at the time of level...
        if(toDestroy != null) { foreach (GameObject objDestroy in toDestroy) { objDestroy.GetComponent<BoxCollider2D>().enabled = false; } }
    }

    // This method instantiates extra coin prefabs along with position...
    public void RewardExtraCoins()
    {
        // The coin appears at the manager's x and y with z 10 and is removed after 0.75 seconds.
        GameObject coin = Instantiate(extraCoin, new Vector3(transform.position.x, transform.position.y, 10f), Quaternion.identity);
        Destroy(coin, 0.75f);
    }
}
