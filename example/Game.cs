// The player's part for a person at a console: boots scene 0, runs frames, hands in button presses
// and taps, and shows the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityPlayer;

public static class Game
{
    /// <summary>
    /// Indexed by Player.scene, so the order must follow Scenes.All: first, main menu, level
    /// selection, game over, game.
    /// </summary>
    static readonly string[] sceneNames = { "first scene", "main menu", "level selection", "game over", "game" };

    public static void Boot()
    {
        Player.Boot(Scenes.All);
        // Boot already sent Awake to scene 0; this frame sends Start and the first Update, so the
        // first Screen sees started scripts.
        Player.Frame();
    }

    public static bool Press(string name)
    {
        // Buttons() holds only active, enabled buttons; if two share a name, the one created
        // earlier is pressed.
        Button button = Buttons().FirstOrDefault(b => b.gameObject.name == name);
        if (!button) { return false; }
        Input(button.onClick.Invoke);
        return true;
    }

    /// <summary>Taps a falling tile that shows the letter, while its collider is enabled.</summary>
    public static bool Tap(char letter)
    {
        // The tile prefab is an asset taken out of the object list, so only its clones in the
        // scene can match, and a tile whose collider is off is skipped.
        GameObject tile = GameObject.FindGameObjectsWithTag("Alphabet").FirstOrDefault(t =>
            Letter(t.GetComponent<SpriteRenderer>().sprite) == letter.ToString() && t.GetComponent<BoxCollider2D>().enabled);
        if (!tile) { return false; }
        Input(() => Player.Tap(tile));
        return true;
    }

    public static void Wait(float seconds) => Player.Run(seconds);

    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture makes "wait 1.5" parse with a dot in any locale; Player.Run rounds
        // seconds to frames of 0.02, so 1.5 runs 75 frames.
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Wait(seconds);
            return Screen();
        }
        if (words.Length == 2 && words[0] == "tap" && words[1].Length == 1)
        {
            // A failed tap still returns the screen, with a note in front of it.
            return (Tap(words[1][0]) ? "" : $"no falling {words[1]} to tap\n") + Screen();
        }
        // A single word must equal a button's object name exactly; anything else, "help" included,
        // falls through to the list of the current buttons.
        if (words.Length == 1 && Press(words[0])) { return Screen(); }
        return "commands: wait <seconds>, tap <letter>, or a button: " + string.Join(", ", Buttons().Select(b => b.gameObject.name));
    }

    public static string Screen()
    {
        var screen = new StringBuilder($"== scene {Player.scene} {sceneNames[Player.scene]} | coins {GameManager.instance.coins}");
        screen.Append($" | sound {(SoundManager.instance.play ? "on" : "off")}");
        // The first scene builds no GeneralUI and only the game scene has a main camera, so both
        // parts of the line are optional.
        if (GeneralUI.instance) { screen.Append($" (button shows {GeneralUI.instance.soundButton.GetComponent<Image>().sprite.name})"); }
        if (Camera.main) { screen.Append($" | music {(Camera.main.GetComponent<AudioSource>().isPlaying ? "playing" : "stopped")}"); }
        // Instantiate appends "(Clone)", and the prefab itself is an asset, so only a spawned
        // extra coin matches.
        if (Player.sceneObjects.Any(o => o.name == "ExtraCoin(Clone)")) { screen.Append(" | extra coin!"); }
        screen.Append("\ntexts: " + string.Join(", ", Player.sceneObjects.Select(o => o.GetComponent<Text>()).Where(t => t).Select(t => $"{t.gameObject.name} {t.text}")));
        if (WordsController.instance)
        {
            Transform holder = WordsController.instance.wordHolder;
            // Six slots, as Scenes.Game builds them; a slot reads as a letter only once its alpha
            // is above zero and it has a sprite, otherwise as "_".
            screen.Append("\nword: " + string.Join(" ", Enumerable.Range(0, 6).Select(i => holder.GetChild(i).GetComponent<Image>())
                .Select(slot => slot.color.a > 0f && slot.sprite ? Letter(slot.sprite) : "_")));
            screen.Append("\nfalling: " + string.Join(", ", GameObject.FindGameObjectsWithTag("Alphabet")
                .Select(t => Letter(t.GetComponent<SpriteRenderer>().sprite) + " at " + t.transform.position.y.ToString("0.0", CultureInfo.InvariantCulture))));
        }
        PositionManager positions = PositionManager.instance;
        if (positions)
        {
            screen.Append("\npositions:");
            if (positions.holder) { screen.Append($" holder {positions.holder.transform.position}"); }
            foreach (Transform button in positions.buttons) { screen.Append($" {button.gameObject.name} {button.position}"); }
        }
        return screen.ToString();
    }

    static Button[] Buttons() => Player.sceneObjects.Select(o => o.GetComponent<Button>()).Where(b => b && b.enabled).ToArray();

    static void Input(Action input)
    {
        // The press or tap is one frame's input; the next frame starts a scene that it loaded.
        Player.Frame(input);
        Player.Frame();
    }

    /// <summary>
    /// A numeric sprite name n becomes the letter 'a' + n, so "0" gives a and "25" gives z; any
    /// other name comes back unchanged, and a null sprite gives null.
    /// </summary>
    static string Letter(Sprite sprite) => int.TryParse(sprite?.name, out int n) ? ((char)('a' + n)).ToString() : sprite?.name;
}
