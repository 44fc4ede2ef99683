using System; // Importing system library.
using System.Collections; // Importing system library.
using System.Collections.Generic; // Importing system library.
using UnityEngine; // Importing UnityEngine library...
using UnityEngine.UI;


/// <summary>
/// Word state for one game: picks dictionary words, checks each tapped letter in order, and scores
/// finished words.
/// </summary>
public class WordManager : MonoBehaviour
{
    // Singleton pattern...
    public static WordManager instance;

    // This keeps track of the alphabets infront of the user
    // so that he know where he is in terms of what to select next...
    public int alphabetCount, correctCount;

    // Used for checking if the word is completed...
    public bool wordCompleted;

    // Checks the placed words is correct or not...
    public bool isCorrect = true;

    // Stores the current word for determining whether the alphabet is the same or not of word...
    public string currentWord;

    // Refer to the text file containing the set of words and their count...
    public string[] dictionary;

    // Array to store the sprites of transparent alphabets which when selected is overided onto background ones
    // to give the feel that alphabet is being selected and placed on the placeholder...
    public Sprite[] transparentSprites;

    // Sprites at the background when the player chooses the wrong alphabet and the word
    // does not match with the combination of selected alphabets...
    public Sprite[] backgroundSprites;

    // To store the index of the words already used in the dictionary...
    // We do not want to repeat the words...
    public List<int> usedIndex = new List<int>();

    // To refer to each of the alphabet controller to disable it when required...
    WordsController wordsController;

    // To get a reference to the file we load our dictionary on awake...
    TextAsset file;

    void Awake()
    {
        instance = this;

        // Get our dictionary on load of the game...
        PreliminarySetup();
 
    }

    void Start()
    {
        GameManager.instance.score = 0;
        // score starts at 0 for every game; coins and scorePerLevel persist through GameState.
        wordsController = GetComponent<WordsController>();
    }

    void Update()
    {
        // If we are playing the game, we want to assign our music and switch off,
        // but if the user has muted the sound, we want to stop our music...
        if (SoundManager.instance.play) { SoundManager.instance.PlayThemeMusic(); }
        else { SoundManager.instance.StopThemeMusic();}
    }

    /// <summary>
    /// Each dictionary line must start with at least six lowercase a-z letters, because positions 0
    /// to 5 are read and offset by 'a'.
    /// </summary>
    void PreliminarySetup()
    {
        // We get the reference of our file...
        file = (TextAsset)Resources.Load("Dictionary");
        // We assign our dictionary with a split... by the \n delimiter...
        dictionary = file.text.Split('\n');
        // Loading all the images from the transparent images...
        transparentSprites = Resources.LoadAll<Sprite>("alphabets");
        // Loading all the images from the background images...
        backgroundSprites = Resources.LoadAll<Sprite>("alphabetsBackground");
    }

    // When an alphabet clicked we want to assign it with the alphabet already uptil now so that the
    // user gets the result of the alphabet being selected...
    public void AssignSelectedAlphabet(int number)
    {
        // Getting our parent...
        Transform parent = wordsController.wordHolder;
        // Getting the image, having a reference so that we can control it's color...
        Image img = parent.GetChild(alphabetCount).GetComponent<Image>();
        // Assigning our sprite to the respective alphabet click...
        img.sprite = transparentSprites[number];
        // We want to make the alphabet visible once it has been assigned...
        img.color = new Color(img.color.r, img.color.g, img.color.b, 1f);
    }

    // This method checks if the alphabet chosen is correct or wrong...
    public bool CheckIfAlphabetMatchWord(int alphabet)
    {
        // The expected letter sits at position correctCount. For example, 'c' (99) minus 97 gives
        // 2, which must equal the tapped sprite number.
        bool available = false;
        // We get our current word from the dictionary we initialised in awake...
        // We are offsetting with the ascii value of a wo address the sprite...
        int wordIndex = (currentWord[correctCount]) - 97;
        // If the selected alphabet number does match with the current word...
        // We want to make the condition available as true and allow the player to continue...
        if (alphabet == wordIndex) {
            correctCount++;
            available =  true;
        }
        else { available =  false; }

        // Counts every tap, right or wrong. Both counters only rise until the word check resets
        // them.
        alphabetCount++;

        // Check for correct if either count is at six...
        if(correctCount >= 6 || alphabetCount >= 6)
        {
            // Six taps end a word. isCorrect stays true only if all six matched, e.g. 6 of 6; a
            // false value makes GameManager end the game.
            isCorrect = CheckIfWordIsCorrect(alphabetCount, correctCount);
        }

        return available;
    }

    // To check if the entire word is correct, total corresponds to the total number of alphabets gathered...
    // Correct corresponds to the number that alphabets chosen correctly from left to right...
    bool CheckIfWordIsCorrect(int total, int correct)
    {
        // Once the word is completed we want to show the next fresh batch of alphabets
        // Since we are planning to invoke Wait and show next word method, we want to bypass any
        // loopholes by storing this in our boolean to allow a fresh load and batch of alphabets...
        wordCompleted = true;
        // The counters are reset here so the next word starts filling from slot 0.
        DestroyRainingAlphabets();
        alphabetCount = correctCount = 0;

        // Count is the value which determines the correctness of the word, if the places alphabets get us meet the word, we say it is correct...
        bool correctWord = (correct == total) ? true : false;

        // If the the word is correct we want to increment the score and reward the player...
        // If incorrect the player gets nothing...
        if (correctWord)
        {
            // A correct word gives 1 point and 2 coins. The saved per-level tally only grows while
            // it is at most the dictionary line count.
            GameManager.instance.score++;
            GameManager.instance.coins += 2;
            GameManager.instance.RewardExtraCoins();
            if (ScoreLowerThenLimit()) { GameManager.instance.scorePerLevel[GameManager.instance.scoreIndex]++; }
        }

        return correctWord;
    }

    // This method generates us the random index corresponding to our select number of word...
    public int GenerateRandomIndex()
    {
        int index = UnityEngine.Random.Range(0, dictionary.Length - 1);

        // Random.Range with int arguments excludes the upper bound, so this pick lies between 0
        // and Length-2. Once Length-1 indexes are recorded, the list is cleared and this pick is
        // returned without being recorded.
        if(usedIndex.Count < dictionary.Length - 1) 
        {
            // If we have a not unique index, we tend to re-generate a unique one...
            bool result = CheckForUniquness(index);
            if (!result) { index = GenerateUnique(ref index); }
            // If we have a unique index, we are going to store this in used index to prevent usage of the same word again...
            usedIndex.Add(index);
        }
        else
        {
            // When we hit the limit, we want to clear the tracker stack set by clearing our list and start of the fresh order...
            usedIndex.Clear();
        }

        return index;
    }

    // This is to check if the generated number is unique or not...
    int GenerateUnique(ref int index)
    {
        bool result = false;
        if (usedIndex.Count > 0)
         {
            // Keeps redrawing from 0 to Length-2 until it gets an index that has not been used.
            while(!result)  { index = UnityEngine.Random.Range(0, dictionary.Length - 1); result = CheckForUniquness(index); }
         }
        return index;
    }

    // Check if the current index is used or not...
    bool CheckForUniquness(int index)
    {
        // Contains searches the list linearly, so each check costs time in proportion to the
        // number of words used.
        return (usedIndex.Contains(index)) ? false : true;
    }

    // This method is used for for determining the level based on the total score and passing it to the getappropriate sprite
    // method, so that we have two levels...
    int GetLevel()
    {
        // Current level for the game is till 51 and then the second level, levels will increase on future updates...
        if (GameManager.instance.score >= 50 && GameManager.instance.score < 51) { return 1; } // Second level...
        else if (GameManager.instance.score >= 51) { return 2; } // third level...
        // A score of 50 gives 1, 51 or more gives 2, and anything lower gives 0.
        return 0; // first level...
    }

    // Pass in the word index we randomly chose using get random index into this method to get the respective word...
    public string GetWordAtIndex(int index)
    {
        // This is the only place currentWord changes; the letter check reads it.
        currentWord = dictionary[index];
        return currentWord;
    }

    // Get the appropriate alphabet sprite depending on the index of the word which corresponds to the alphabet in the array...
    public Sprite GetAppropriateSprite(int index){ return transparentSprites[index]; }

    public void DestroyRainingAlphabets()
    {
        GameObject[] toDestroy = GameObject.FindGameObjectsWithTag("Alphabet");

        // Check if we have the object in both the levels...
        if (toDestroy != null) { foreach (GameObject objDestroy in toDestroy) { Destroy(objDestroy); } }
    }

    bool ScoreLowerThenLimit()
    {
        // Length counts dictionary lines, including an empty last entry if the file ends in a
        // newline.
        return (GameManager.instance.scorePerLevel[GameManager.instance.scoreIndex] <= instance.dictionary.Length) ? true : false;
    }

}
