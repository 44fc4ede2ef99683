using System; // Importing system library.
using UnityEngine;

/// <summary>
/// Falling letter tile. Its sprite name is its letter number, a tap reports to WordManager, and
/// after a tap the tile fades out and destroys itself.
/// </summary>
public class AlphabetRain : MonoBehaviour
{
    // Assigning sprites for the currently selected alphabet...
    public Sprite correctSprite;
    public Sprite wrongSprite;

    // Stores if the alphabet is clicked or not...
    private bool clicked;

    // Float variable to change the speed of the alphabets...
    private float speed = 5f;

    // Reference to the currently selected sprite...
    private Sprite currentSprite;

    // Reference to our Sprite renderer component...
    private SpriteRenderer spRenderer;

    // Variables to change the color of the alphabets...
    private Color wrongColor;
    private Color correctColor;
    private Color currentColor;

    // Index to increment the score...
    private int scoreIndex;

    void Start()
    {
        // Getting our component once we either create this alphabet prefab or instantiate it...
        spRenderer = GetComponent<SpriteRenderer>();
        // We initially assign our sprite renderer's color value to the current color variable...
        currentColor = spRenderer.color;
        // We want the color of the alphabets to fade off once selected...
        correctColor = new Color(0f, 1f, 0f, 0f);
        // Both fade targets have alpha 0, so after a tap the fade pushes alpha under the 0.1
        // cutoff in Update and the tile removes itself.
        wrongColor = new Color(1f, 0f, 0f, 0f);

        // Replaces the default of 5 at spawn time, because the speed depends on the difficulty
        // stored in GameManager.
        speed = GetSpeed();
    }

    void Update()
    {
        // Method to make our alphabets to fall from the top...
        Rain();

        // If the entire word is completed we want to destroy the alphabets currently rainning...
        if (WordManager.instance.wordCompleted) { DestroyImmediate(transform.gameObject); return; }

        // Alpha value is above 0.1, this is so that prefab dosen't get destroyed straight away as it is instantiated...
        if (spRenderer.color.a > 0.1f) { ChangeColor(currentColor); }
        else
        {
            // Return straight away, since after DestroyImmediate the object no longer exists for
            // the rest of this frame.
            DestroyImmediate(transform.gameObject);
            return;
        }

        // To destroy alphabets which are unclicked, as we don't want them to collide with other alphabets...
        if (!clicked) { Destroy(transform.gameObject, 6f); }
    }

    // This is used so that our alphabets are moving from top to bottom...
    void Rain()
    {
        // Speed is in units per second, e.g. at 7 a tile drops 7 units each second whatever the
        // frame rate.
        transform.position -= Vector3.up * Time.deltaTime * speed;
    }

    /// <summary>
    /// OnMouseDown needs a collider on the tile, so disabling its BoxCollider2D stops taps.
    /// </summary>
    void OnMouseDown()
    {
        // A fading tile has already been counted, and its sprite no longer names a letter...
        if (clicked) { return; }
        // Clicked, so the alphabet is being clicked...
        clicked = true;

        // Resetting the timer since an alphabet has been clicked...
        GameManager.instance.clickDifference = 0f;

        // Check if the alphabet is correct according to the alphabet to be selected...
        int alphabeNumber = GetAlphabetNumber();
        // This must run before the match check, which advances alphabetCount; the slot filled here
        // belongs to this tap.
        WordManager.instance.AssignSelectedAlphabet(alphabeNumber);

        bool available = WordManager.instance.CheckIfAlphabetMatchWord(alphabeNumber);
        // Either correct sprite or wrong sprite depending upon condition...
        currentSprite = available ? correctSprite : wrongSprite;
        currentColor = available ? correctColor : wrongColor;

        // We want to fade the alphabets once selected...
        ChangeSpriteOnClick(currentSprite);
        // Either correct or wrong sound depending on the condition...
        SoundManager.instance.PlayAlphabetSound(available);

        // If the condition is not available and the alphabets clicked does not match with the word...
        // The game should be over...
        if (!available)
        {
            GameManager.instance.gameOver = true;
        }
    }

    // Fetch the alphabet number using it's name...
    int GetAlphabetNumber()
    {
        // The sprites are picked up by their names from the resources folder so the alphabets names are numbered... 
        // Eg : a is 0, b is 1, c is 2... until z which is 25...
        string alphabet = spRenderer.sprite.name;
        // int.Parse throws FormatException if the sprite name is not a plain integer.
        int number = int.Parse(alphabet);
        return number;
    }

    // Set the speed of the alphabets depending upon their level...
    int GetSpeed()
    {
        int speed = 0;
        // Easy 7, Normal 9, Hard 12; if no branch matches, the result stays 0 and tiles do not
        // move.
        if (GameManager.instance.dificulty == GameManager.Difficulty.Easy) { speed = 7; }
        if (GameManager.instance.dificulty == GameManager.Difficulty.Normal) { speed = 9; }
        if (GameManager.instance.dificulty == GameManager.Difficulty.Hard) { speed = 12; }

        return speed;
    }

    public void ChangeSpriteOnClick(Sprite sprite)
    {
        spRenderer.sprite = sprite;
        // Sets an absolute scale, not one relative to the spawn scale.
        transform.localScale = new Vector2(0.9f, .9f);
    }

    // Changing the alpha value from 1 to 0 so that the alphabets fade away...
    void ChangeColor(Color color)
    {
        // Before a tap the target equals the start color, so the tile does not change. After a
        // tap, each call moves the color about deltaTime*8 of the way to the target, roughly 13%
        // per frame at 60 fps.
        float duration = 0f;
        duration += Time.deltaTime;
        // Linearly interpolating between the current color and the selected color...
        spRenderer.color = Color.Lerp(spRenderer.color, color, duration * 8f);
    }
}
