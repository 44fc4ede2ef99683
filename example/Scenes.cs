// The five scenes by build index, as the scene files would hold them: objects, tags, components,
// inspector values, prefabs and which button calls which public method. The art and sounds are
// blank placeholders, named after what they would show or play.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityPlayer;

public static class Scenes
{
    /// <summary>
    /// Array position is the build index that Player.Boot registers and SceneManager.LoadScene asks
    /// for; Game.sceneNames must keep the same order.
    /// </summary>
    public static readonly Action[] All = { First, MainMenu, LevelSelection, GameOver, Game };

    static void First()
    {
        var managers = new GameObject("Managers");
        var extraCoin = new GameObject("ExtraCoin");
        extraCoin.AddComponent<SpriteRenderer>().sprite = Art("coin");
        // Made an asset: taken out of the scene's object list, so it is never updated or found by
        // tag, only cloned; it still goes to GameManager.extraCoin below as the template.
        Player.Asset(extraCoin);
        managers.AddComponent<GameManager>().extraCoin = extraCoin;
        managers.AddComponent<AdManager>();
        var sound = managers.AddComponent<SoundManager>();
        sound.correctSound = Clip("correct");
        sound.wrongSound = Clip("wrong");
        // Each scene builds its own UIManager, and Button wires a click straight to one of its
        // public methods, as a scene file would.
        UIManager ui = Ui();
        Button("menu", 0f, -2f, ui.LoadMainMenuScene);
    }

    static void MainMenu()
    {
        UIManager ui = Ui();
        General();
        // Positions gets the buttons after they are placed, since it reads their positions to make
        // the two sets of spots.
        Positions(Button("play", 0f, -2f, ui.LoadLevelSelectionScene), Button("video", 0f, -3f, ui.ShowVideoAd));
    }

    static void LevelSelection()
    {
        UIManager ui = Ui();
        General();
        var levels = new GameObject("LevelSelection").AddComponent<LevelSelectionUI>();
        // Buttons and score texts are listed in the same order, easy, normal, hard, and each
        // button calls a method on the same LevelSelectionUI.
        levels.buttons = new[] { Button("easy", -2f, 0f, levels.Easy), Button("normal", 0f, 0f, levels.Normal), Button("hard", 2f, 0f, levels.Hard) };
        levels.scoreText = new[] { Label("easyScore"), Label("normalScore"), Label("hardScore") };
        Button("menu", 0f, -3f, ui.LoadMainMenuScene);
    }

    static void GameOver()
    {
        UIManager ui = Ui();
        General();
        var panel = new GameObject("GameOver");
        // Children 0 to 5 are the panel's labels and buttons; child 6 holds the score Text.
        Label("title", panel, "GAME OVER");
        Button menu = Button("menu", -1.5f, -2f, ui.LoadMainMenuScene, panel);
        Button levels = Button("levels", 1.5f, -2f, ui.LoadLevelSelectionScene, panel);
        Button("video", 0f, -3f, ui.ShowVideoAd, panel);
        Label("scoreLabel", panel, "score");
        Label("coinLabel", panel, "coins");
        Label("score", panel);
        // Awake is sent only after the whole scene builder returns, so GameOverUI is added last
        // yet still wakes with all seven children in place.
        panel.AddComponent<GameOverUI>();
        Positions(menu, levels);
    }

    static void Game()
    {
        // The MainCamera tag is how Camera.main finds this object, and Game.Screen reads its
        // AudioSource to report the music.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>().clip = Clip("theme");
        UIManager ui = Ui();
        General();

        var holder = Spot("Holder", 0f, -4f);
        holder.gameObject.tag = "Holder";
        // HolderNoAd and HolderAd are 1.5 apart, the same shift that Positions gives to menu
        // buttons.
        Spot("HolderNoAd", 0f, -4f).gameObject.tag = "Position";
        Spot("HolderAd", 0f, -2.5f).gameObject.tag = "Position";
        var wordHolder = new GameObject("WordHolder");
        // As a child of the holder, the word row is not a root, so a scene load removes it only
        // through the holder's destroy, which recurses into children.
        wordHolder.transform.parent = holder;
        for (int i = 0; i < 6; i++)
        {
            var slot = new GameObject("slot" + i);
            slot.transform.parent = wordHolder.transform;
            // Alpha 0 hides every slot at the start; Game.Screen prints "_" for each until a
            // letter shows.
            slot.AddComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        }

        var tile = new GameObject("Alphabet") { tag = "Alphabet" };
        tile.AddComponent<SpriteRenderer>();
        tile.AddComponent<BoxCollider2D>();
        var rain = tile.AddComponent<AlphabetRain>();
        rain.correctSprite = Art("right");
        rain.wrongSprite = Art("wrong");
        // Once the tile is an asset, FindGameObjectsWithTag("Alphabet") finds only its clones,
        // never this template.
        Player.Asset(tile);

        var words = new GameObject("Words");
        words.AddComponent<WordManager>();
        var controller = words.AddComponent<WordsController>();
        controller.wordHolder = wordHolder.transform;
        // Two spawners at x -1.5 and 1.5, y 6, each given the tile prefab to spawn; they hang
        // under the Words object.
        foreach (float x in new[] { -1.5f, 1.5f })
        {
            Transform spawner = Spot("Spawner", x, 6f);
            spawner.parent = words.transform;
            spawner.gameObject.AddComponent<AlphabetController>().spawnObject = tile.transform;
        }
        controller.button = Button("start", 0f, 0f, controller.ShowWord).transform;
        // This PositionManager gets no buttons, unlike the ones Positions makes for the menus.
        new GameObject("PositionManager").AddComponent<PositionManager>();
    }

    static UIManager Ui() => new GameObject("UIManager").AddComponent<UIManager>();

    static void General()
    {
        var general = new GameObject("GeneralUI").AddComponent<GeneralUI>();
        general.coinsText = Label("coins");
        general.soundOnSprite = Art("soundOn");
        general.soundOffSprite = Art("soundOff");
        general.soundButton = Button("sound", 3f, 4f, general.SwapSoundSprite);
    }

    // Moves the two buttons 1.5 up while the banner shows.
    static void Positions(Button first, Button second)
    {
        var manager = new GameObject("PositionManager").AddComponent<PositionManager>();
        foreach (Button button in new[] { first, second })
        {
            Vector3 at = button.transform.position;
            manager.buttons.Add(button.transform);
            manager.noAdPositions.Add(Spot(button.gameObject.name + "NoAd", at.x, at.y));
            // For play at (0, -2) this adds playNoAd at (0, -2) and playAd at (0, -0.5); the three
            // lists stay aligned by index.
            manager.adPositions.Add(Spot(button.gameObject.name + "Ad", at.x, at.y + 1.5f));
        }
    }

    static Button Button(string name, float x, float y, UnityAction onClick, GameObject parent = null)
    {
        Transform at = Spot(name, x, y);
        // Without a parent the button is a root object, which the next scene load destroys unless
        // it is kept.
        at.parent = parent?.transform;
        at.gameObject.AddComponent<Image>().sprite = Art(name);
        var button = at.gameObject.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static Text Label(string name, GameObject parent = null, string text = "")
    {
        var label = new GameObject(name);
        label.transform.parent = parent?.transform;
        var component = label.AddComponent<Text>();
        component.text = text;
        return component;
    }

    static Transform Spot(string name, float x, float y)
    {
        var spot = new GameObject(name);
        spot.transform.position = new Vector3(x, y);
        return spot.transform;
    }

    /// <summary>
    /// A blank sprite whose name is all it carries; Game.Letter reads letters from such names.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static AudioClip Clip(string name) => new AudioClip { name = name };
}
