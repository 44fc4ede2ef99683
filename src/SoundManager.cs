using System; // Importing system library.
using System.Collections; // Importing system library.
using System.Collections.Generic; // Importing system library.
using UnityEngine; // Importing engine.

/// <summary>
/// instance is set in Awake. The play flag controls both tap sounds and the theme music.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance; // Instance to control this class globally...
    /// <summary>
    /// When false, tap sounds are skipped and WordManager stops the theme music every frame.
    /// </summary>
    public bool play = true; // Bool to check play or mute...
    public AudioClip correctSound; // For correct sound...
    public AudioClip wrongSound; // For wrong sound...

    AudioClip currentSound; // For currently selected sound...

    void Awake()
    {
        instance = this; // This is our instance...
    }

    // Switching the boolean variable to mute and unmute the sounds...
    public void SwitchSound()
    {
        play = !play;
    }

    // Depending upon the status of our alphabet we play this method which determines which sound clip to be played...
    public void PlayAlphabetSound(bool available)
    {
        // Get the sound system on and off...
        if (play)
        {
            // AudioClip? First, else second...
            currentSound = available ? correctSound : wrongSound;
            // For playing the current sound clip at our current position of that particular gameobject...
            AudioSource.PlayClipAtPoint(currentSound, transform.position);
        }
    }

    public void PlayThemeMusic()
    {
        // Needs an AudioSource on the main camera. The isPlaying check stops the per-frame call
        // from restarting the track.
        if (!Camera.main.GetComponent<AudioSource>().isPlaying) { Camera.main.GetComponent<AudioSource>().Play(); }
    }

    public void StopThemeMusic()
    {
        if (Camera.main.GetComponent<AudioSource>().isPlaying) { Camera.main.GetComponent<AudioSource>().Stop(); }
    }
}
