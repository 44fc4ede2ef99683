using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows each word, hides it, then runs the spawners. It reacts once each time WordManager sets
/// wordCompleted.
/// </summary>
public class WordsController : MonoBehaviour
{
    public static WordsController instance; // standard singlenton pattern...
    public Transform button; // button which is clicked for starting the game from the scene start...
    public Transform wordHolder; // we store the alphabets gathered on selection on the word holder...

    // We have two alphabet controllers which gives the illusion that having alphabets line by line they spawn one by one...
    public AlphabetController[] alphabetControllers;
    Image wordBox; // reference to our worldbox...
    public float newTime = 1f; // for waiting between changing current alphabets...
    public float dismissTime = 3f; // the load time of alphabets..
    /// <summary>
    /// 'a' is 97, so a letter minus this value gives its sprite index from 0 to 25.
    /// </summary>
    int asciiValue = 97; // we utilize ascii values to get access to our alphabets...
    /// <summary>
    /// Must match WordManager's six-tap limit and the number of wordHolder children.
    /// </summary>
    int wordLength = 6; // the length of our words if we want to increase our complexity...

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        alphabetControllers = GetComponentsInChildren<AlphabetController>();
    }

    void Update()
    {
        // if the complete word is done, we want to show next word...
        if (WordManager.instance.wordCompleted)
        {
            // Newer sprites as it is a waistage, so changing it for exactly one time...
            WordManager.instance.wordCompleted = false;
            // Only a correct word moves on; a wrong word is left to GameManager's game over. The
            // flag is cleared first so the coroutine starts once.
            if (WordManager.instance.isCorrect)
            {
                // The string must match the coroutine's method name exactly.
                StartCoroutine("WaitAndShowNextWord");
            }
        }
    }

    // When we click the start button
    // the button gets disables and the user has the access to rest of the game...
    public void ShowWord()
    {
        button.gameObject.SetActive(false);

        // Initially we make our alphabet and correct count to zero for starting off correctly...
        WordManager.instance.alphabetCount = 0;
        // Counts are reset here too, which covers the first word before any word check has run.
        WordManager.instance.correctCount = 0;

        // Get the index for a random word...
        int index = WordManager.instance.GenerateRandomIndex();
        // Assign it to the current word...
        string currentWord = WordManager.instance.GetWordAtIndex(index);

        // We iterate through the length of the word...
        for (int i = 0; i < wordLength; i++)
        {
            /*
             * Basically each word has a specific position for every alphabet since we have a placeholder
             * with every position fixed, the user gets the idea that letter goes exactly where the empty 
             * placeholder is...
             * We take in the position in the word corresponding to the ascii value of a and the loop
             * keep it incrementing to take all alphabets into account...
             * All the alphabets are stored into a single file corresponding to a single word
            */

            // Get the current alphabet sprite...
            Sprite sprite = WordManager.instance.GetAppropriateSprite(currentWord[i] - asciiValue);
            // Get the respective image component part of our lists
            // Assuming we have 6 alphabets, fetching image component from 0th to 5th...
            wordBox = wordHolder.GetChild(i).GetComponent<Image>();
            // Assign the alpha to 1 to show our alphabet...
            wordBox.color = new Color(wordBox.color.r, wordBox.color.g, wordBox.color.b, 1);
            // Asigning our sprite. inorder to fetch it we take currentword's alphabet - a = returns us a value...
            // Eg: d - a = 3, f - a = 5 and assign it to the sprite of our child, in this left to right word box like structure...
            wordBox.sprite = sprite;
        }
        // We disable our whole word after a period...
        StartCoroutine("WaitAndDismissWord");
    }

    public void StopAllAlphabetsController()
    {
        foreach (AlphabetController alphabetController in alphabetControllers)
        {
            alphabetController.StopSpawningAlphabets();
        }
    }

    public void StartAllAlphabetsController()
    {
        foreach (AlphabetController alphabetController in alphabetControllers)
        {
            alphabetController.StartSpawningAlphabets();
        }
    }

    // Wait for a certain period and destory the alphabets and show new word...
    IEnumerator WaitAndShowNextWord()
    {
        // Spawners stop during the newTime gap, and leftover tiles are destroyed before the next
        // word appears.
        StopAllAlphabetsController();
        yield return new WaitForSeconds(newTime);
        DestroyAlphabets();
        ShowWord();
    }

    // wait for a certain period and then dismis and word...
    IEnumerator WaitAndDismissWord()
    {
        // The word stays visible for dismissTime with nothing falling, and spawning resumes only
        // after it is hidden. With the defaults that is 1 s plus 3 s = 4 s without new letters.
        StopAllAlphabetsController();
        yield return new WaitForSeconds(dismissTime);
        DismissWord();
        StartAllAlphabetsController();
    }

    void DismissWord()
    {
        // Simple method, assigning alpha to 0 and setting the sprite to null
        // so that the player can no longer see the word...
        for (int i = 0; i < wordLength; i++)
        {
            wordBox = wordHolder.GetChild(i).GetComponent<Image>();
            // Alpha 0 and no sprite hide the slot until taps fill it again.
            wordBox.color = new Color(wordBox.color.r, wordBox.color.g, wordBox.color.b, 0);
            wordBox.sprite = null;
        }
    }

    void DestroyAlphabets()
    {
        // To destroy our existing alphabets, we tag each of our alphabet object as alphabet in the heraachy
        // and destroy them each time the word is complted...
        GameObject[] toDestroy = GameObject.FindGameObjectsWithTag("Alphabet");

        // Check if we have the object in both the levels...
        if (toDestroy != null) { foreach (GameObject objDestroy in toDestroy) { Destroy(objDestroy); } }
    }

}
