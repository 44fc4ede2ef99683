/*
 * Drives the game through xunit tests that boot the engine, press buttons, tap falling letters and
 * advance game time, then check the screen text, singleton fields and the save file. A static
 * constructor points the config home at a temp folder before the save path is read. Each test's
 * constructor deletes that save and seeds the random generator, so every test starts from the same
 * state and draws the same sequence. The helpers build on one another: Boot optionally writes a
 * save, Enter walks menu and play into a level, StartRound waits until the word hides, and
 * TapWhenFalling polls until a matching tile can be tapped.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityPlayer;
using Xunit;

// The engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays from the example's scene 0 with the buttons, taps and time a player
/// would use, saving into a folder of its own instead of the user's.</summary>
public class GameTests
{
    /// <summary>
    /// Full path of the save file, fixed once for the class and shared by every test.
    /// </summary>
    static readonly string save;

    static GameTests()
    {
        // This has to run before persistentDataPath is read on the next line, so the save path
        // falls under the temp folder.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "word-game-tests"));
        save = Path.Combine(Application.persistentDataPath, "Saves.sav");
    }

    public GameTests()
    {
        // Without this a save left by an earlier test would leak in, and the check that no save
        // exists before the timeout would fail.
        File.Delete(save);
        UnityEngine.Random.InitState(11);
    }

    static void Boot(string saved = null)
    {
        // When no text is given the save stays deleted, so the game starts from its defaults,
        // which include 100 coins.
        if (saved != null) { File.WriteAllText(save, saved); }
        Game.Boot();
    }

    static void Enter(string level)
    {
        // The && skips play if menu fails. The level press is left unchecked because a refused
        // entry is itself tested.
        Assert.True(Game.Press("menu") && Game.Press("play"));
        Game.Press(level);
    }

    // Enters the level, presses start and waits until the word hides; returns the word.
    static string StartRound(string level = "hard")
    {
        Enter(level);
        Game.Press("start");
        string word = WordManager.instance.currentWord;
        Game.Wait(WordsController.instance.dismissTime);
        return word;
    }

    static void TapWhenFalling(char letter)
    {
        // Polls up to 60 times at 0.1 s, about 6 s of game time, and returns quietly if no tile
        // appears, leaving failure to the caller's assertions.
        for (int i = 0; i < 60 && !Game.Tap(letter); i++) { Game.Wait(0.1f); }
    }

    static GameObject[] Tiles() => GameObject.FindGameObjectsWithTag("Alphabet");

    // The letters the falling tiles show; a sprite is named after its letter number.
    static char[] TileLetters() => Tiles().Select(t => (char)('a' + int.Parse(t.GetComponent<SpriteRenderer>().sprite.name))).ToArray();

    [Fact]
    public void BootRestoresTheSaveAndAnUnreadableOneKeepsTheStartingCoins()
    {
        Boot("{\"coins\":42,\"scorePerLevel\":[1,2,3]}");
        Enter("none");
        Assert.Contains("coins 42, easyScore 1/9151, normalScore 2/9151, hardScore 3/9151", Game.Screen());

        // A truncated save can't be parsed, so the starting 100 coins stay.
        Boot("{\"coins\":");
        Assert.Equal(100, GameManager.instance.coins);
    }

    [Fact]
    public void EnteringALevelCostsTenCoinsAndNeedsAPositiveBalance()
    {
        Boot("{\"coins\":15,\"scorePerLevel\":[0,0,0]}");
        Enter("normal");
        // 15 - 10 leaves 5 coins and scene 4 loads. With 0 coins, entry is refused and the coins
        // stay at 0.
        Assert.Equal((4, 5), (Player.scene, GameManager.instance.coins));

        Boot("{\"coins\":0,\"scorePerLevel\":[0,0,0]}");
        Enter("hard");
        Assert.Equal((2, 0), (Player.scene, GameManager.instance.coins));
    }

    [Fact]
    public void ARoundShowsTheWordHidesItThenTilesFall()
    {
        Boot();
        Enter("easy");
        Game.Press("start");
        string word = WordManager.instance.currentWord;
        Assert.Contains("word: " + string.Join(" ", word.Take(6)), Game.Screen());
        // Trim allows padding around the word, but six letters must remain.
        Assert.Equal(6, word.Trim().Length);
        Game.Wait(WordsController.instance.dismissTime);
        Assert.Contains("word: _ _ _ _ _ _", Game.Screen());
        // No tile exists at the moment the word hides. Two seconds later, past easy's largest
        // spawn delay of 1.75 s, at least one has spawned.
        Assert.Empty(Tiles());
        Game.Wait(2f);
        Assert.NotEmpty(Tiles());
    }

    [Fact]
    public void SixRightTapsScoreAndBringTheNextWord()
    {
        Boot();
        string word = StartRound();
        TapWhenFalling(word[0]);
        // A second tap on the fading tile counts for nothing.
        GameObject fading = Tiles().First(t => t.GetComponent<SpriteRenderer>().sprite.name == "right");
        Player.Frame(() => Player.Tap(fading));
        Assert.Equal((1, 1), (WordManager.instance.correctCount, WordManager.instance.alphabetCount));
        foreach (char letter in word.Skip(1).Take(5)) { TapWhenFalling(letter); }
        // Coins go from 100 to 90 on entering, then 92 after the word is completed. Index 2 holds
        // the hard score.
        Assert.Equal((1, 92, 1), (GameManager.instance.score, GameManager.instance.coins, GameManager.instance.scorePerLevel[2]));
        Game.Wait(WordsController.instance.newTime);
        Assert.NotEqual(word, WordManager.instance.currentWord);
        Assert.Contains("word: " + string.Join(" ", WordManager.instance.currentWord.Take(6)), Game.Screen());
    }

    [Fact]
    public void AWrongTapEndsTheGameSavedAndGameOverShowsTheScore()
    {
        Boot();
        string word = StartRound();
        // The score is forced to 4 so the game-over screen has a known value to show.
        GameManager.instance.score = 4;
        char[] wrong = { };
        // Waits until a falling tile shows a letter other than the required first one.
        while (wrong.Length == 0)
        {
            Game.Wait(0.1f);
            wrong = TileLetters().Where(l => l != word[0]).ToArray();
        }
        Assert.True(Game.Tap(wrong[0]));
        Assert.True(File.Exists(save));
        // 90 is the 100 starting coins minus the 10 entry cost.
        Assert.Contains("\"coins\":90", File.ReadAllText(save));
        Assert.All(Tiles(), t => Assert.False(t.GetComponent<BoxCollider2D>().enabled));
        Game.Wait(3f);
        Assert.Equal(3, Player.scene);
        Assert.Contains("score 4", Game.Screen());
    }

    [Fact]
    public void SevenSecondsWithoutATapEndTheGame()
    {
        Boot();
        StartRound();
        // There is still no save at 6.8 s, and there is one by 7.2 s, so the timeout falls between
        // the two.
        Game.Wait(6.8f);
        Assert.False(File.Exists(save));
        Game.Wait(0.4f);
        Assert.True(File.Exists(save));
        Game.Wait(3f);
        Assert.Equal(3, Player.scene);
    }

    [Fact]
    public void TheRewardedVideoAddsFiveCoinsAndSavesThemFromEitherService()
    {
        Boot();
        Game.Press("menu");
        Game.Press("video");
        Assert.Equal(105, GameManager.instance.coins);
        Assert.Contains("\"coins\":105", File.ReadAllText(save));

        // With no AdColony video in the zone, the Unity Ads video pays instead.
        AdManager.instance.zoneID = "zone without a video";
        Game.Press("video");
        Assert.Contains("coins 110", Game.Screen());
    }

    [Fact]
    public void TheSoundButtonMutesTapSoundsAndThemeMusicAndSwapsItsSprite()
    {
        Boot();
        string word = StartRound();
        Assert.Contains("music playing", Game.Screen());
        Game.Press("sound");
        Assert.Contains("sound off (button shows soundOff) | music stopped", Game.Screen());
        // The tap sound is checked through console output. The finally block restores the console
        // even if the tap throws.
        var printed = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(printed);
        try { TapWhenFalling(word[0]); }
        finally { Console.SetOut(console); }
        Assert.Equal(1, WordManager.instance.correctCount);
        Assert.DoesNotContain("sound:", printed.ToString());
        Game.Press("sound");
        Assert.Contains("sound on (button shows soundOn) | music playing", Game.Screen());
    }

    [Fact]
    public void TheButtonsMoveAboveTheBannerWhenItsLoadArrives()
    {
        Boot();
        Game.Press("menu");
        Assert.Contains("positions: play (0, -2) video (0, -3)", Game.Screen());
        Game.Wait(1f);
        Assert.Contains("positions: play (0, -0.5) video (0, -1.5)", Game.Screen());
    }

    [Fact]
    public void ALetterCheckFollowsTheWordAndSixTapsWithAMissScoreNothing()
    {
        Boot();
        string word = StartRound();
        WordManager words = WordManager.instance;
        Assert.True(words.CheckIfAlphabetMatchWord(word[0] - 'a'));
        // This is the letter after word[1], wrapping from z to a, so it never matches. A miss
        // still advances alphabetCount to 2.
        Assert.False(words.CheckIfAlphabetMatchWord((word[1] - 'a' + 1) % 26));
        Assert.Equal((1, 2), (words.correctCount, words.alphabetCount));
        // Four more checks bring the count to six. The word is then completed with a miss, so the
        // counts reset and no score is added.
        for (int i = 0; i < 4; i++) { words.CheckIfAlphabetMatchWord(word[i + 1] - 'a'); }
        Assert.Equal((false, true, 0, 0), (words.isCorrect, words.wordCompleted, words.correctCount, words.alphabetCount));
        Assert.Equal(0, GameManager.instance.score);
    }

    [Fact]
    public async Task RandomWordsDoNotRepeatUntilEveryWordIsUsed()
    {
        Boot();
        StartRound();
        WordManager words = WordManager.instance;
        int count = words.dictionary.Length - 1;
        // The draws run on a worker task so that a hang can be cut off by the 20 s delay.
        Task draws = Task.Run(() =>
        {
            for (int cycle = 0; cycle < 20; cycle++)
            {
                words.usedIndex.Clear();
                // Clearing usedIndex starts a fresh cycle. If no index repeats, the distinct count
                // equals the number of draws.
                Assert.Equal(count, Enumerable.Range(0, count).Select(_ => words.GenerateRandomIndex()).Distinct().Count());
            }
        });
        // A draw that can never reach the last unused word spins for ever.
        Assert.Same(draws, await Task.WhenAny(draws, Task.Delay(TimeSpan.FromSeconds(20))));
        // Awaiting rethrows any assertion that failed inside the task.
        await draws;
    }

    [Theory]
    [InlineData("easy", 0.75f, 1.75f, 7f)]
    [InlineData("normal", 0.5f, 1.45f, 9f)]
    [InlineData("hard", 0.45f, 1.15f, 12f)]
    public void EachDifficultySpawnsWithinItsRangeAndFallsAtItsSpeed(string level, float min, float max, float speed)
    {
        Boot();
        StartRound(level);
        Assert.All(WordsController.instance.alphabetControllers, c => Assert.InRange(c.spawnDelay, min, max));
        // Waiting past the largest delay ensures at least one tile exists.
        Game.Wait(max + 0.1f);
        Transform tile = Tiles()[0].transform;
        float y = tile.position.y;
        Game.Wait(0.5f);
        // Checks to two decimal places. For hard, 12 × 0.5 gives a 6-unit drop.
        Assert.Equal(y - speed * 0.5f, tile.position.y, 2);
    }

    [Fact]
    public void TheRequiredLetterIsTheNextOneOfTheWord()
    {
        Boot();
        string word = StartRound();
        // Takes the last position whose letter differs from the first, so the required letter can
        // be told apart. This throws if all six letters match word[0].
        int next = Enumerable.Range(1, 5).Last(i => word[i] != word[0]);
        WordManager.instance.alphabetCount = next;
        Game.Wait(5f);
        char[] letters = TileLetters();
        // At least a sixth of the tiles must show the required letter. On failure the message
        // lists all the letters.
        Assert.True(letters.Count(l => l == word[next]) * 6 >= letters.Length, new string(letters));
    }
}
