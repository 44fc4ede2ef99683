using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coin display and sound button for each scene. instance points to the copy that woke most
/// recently. The music itself starts or stops from the play flag in WordManager.Update.
/// </summary>
public class GeneralUI : MonoBehaviour
{
    public static GeneralUI instance; // Our singleton instance...
    public Text coinsText; // To display coins on scene...
    public Button soundButton;

    // Since we are changing the sprite of the button, we want to have a reference to both the possible sprites...
    public Sprite soundOnSprite;
    public Sprite soundOffSprite;

    void Awake()
    {
        instance = this;
    }


    void Start()
    {
        // Set the text of the coins everytime a new scene is loaded...
        UpdateCoinsText();
        // Set the sound sprite everytime a new scene is loaded...
        SetSoundSprite();
    }

    // Method to update coins text refering to our current count...
    public void UpdateCoinsText()
    {
        // Scenes without a coin display can leave coinsText unassigned.
        if (coinsText)
        {
            coinsText.text = GameManager.instance.coins.ToString();
        }
    }

    // This method is called up when the sound button is clicked...
    public void SwapSoundSprite()
    {
        // Switching the value of the play from true to false, and false to true...
        SoundManager.instance.play = !SoundManager.instance.play;

        // if play is true use sound on sprite, if its false use sound off sprite...
        Sprite currentSprite = SoundManager.instance.play ? soundOnSprite : soundOffSprite;
        // Assigning our sprite to the button's sprite...
        soundButton.GetComponent<Image>().sprite = currentSprite;
    }

    /// <summary>
    /// Shows the current sound state without toggling it, for use when a scene loads.
    /// </summary>
    void SetSoundSprite()
    {
        // if play is true use sound on sprite, if its false use sound off sprite...
        Sprite currentSprite = SoundManager.instance.play ? soundOnSprite : soundOffSprite;
        // Assigning our sprite to the button's sprite...
        soundButton.GetComponent<Image>().sprite = currentSprite;
    }
}
