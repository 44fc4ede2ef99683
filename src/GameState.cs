using UnityEngine;
using System;
using System.IO;

// We will serialize our game data as JSON...
[System.Serializable]
public class GameState
{
    /// <summary>
    /// JsonUtility serializes these public fields, which mirror GameManager's coins and
    /// scorePerLevel.
    /// </summary>
    public int coins;
    public int[] scorePerLevel;

    public static void Save()
    {
        // Storing our variables...
        GameState data = new GameState();
        data.coins = GameManager.instance.coins;
        data.scorePerLevel = GameManager.instance.scorePerLevel;
        // Serialize the game data and write it to the file...
        File.WriteAllText(Application.persistentDataPath + "/Saves.sav", JsonUtility.ToJson(data));
    }

    /// <summary>
    /// A missing, empty or unparsable file leaves GameManager's current values, such as the 100
    /// starting coins, as they are.
    /// </summary>
    public static void Load()
    {
        // We check if we have the save file, if we do, we deserialize it to maintain the previous score...
        if (File.Exists(Application.persistentDataPath + "/Saves.sav"))
        {
            string json = File.ReadAllText(Application.persistentDataPath + "/Saves.sav");
            if (json.Length > 0) 
                {
                    GameState data;
                    // JsonUtility throws ArgumentException on malformed JSON; returning keeps the
                    // current values.
                    try { data = JsonUtility.FromJson<GameState>(json); }
                    catch (ArgumentException) { return; }
                    if (data == null) { return; }
                    GameManager.instance.coins = data.coins;
                    GameManager.instance.scorePerLevel = data.scorePerLevel;
                }
        }
    }
}
