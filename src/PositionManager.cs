using System.Collections; // Importing system library.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the word holder and two buttons above or below the banner when the ad's readiness changes.
/// </summary>
public class PositionManager : MonoBehaviour
{
    public static PositionManager instance;
    bool previousValue;

    // To store the holder which contains the text box, alphabet parent and is on top of ad banner...
    public GameObject holder;

    // These are set of fixed positions for our wordholder...
    public GameObject[] holderPositions;

    // Positions for our buttons in case the ad banner is not displayed...
    public List<Transform> noAdPositions = new List<Transform>();

    // Positions for our buttons in case the ad banner is displayed...
    public List<Transform> adPositions = new List<Transform>();

    // Our buttons, which are moved depending on the ad banner...
    public List<Transform> buttons = new List<Transform>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Seeded from the current state, so positions change only on a later transition and not at
        // start.
        previousValue = AdManager.instance.adReady;

        // To fetch the holder...
        holder = GameObject.FindGameObjectWithTag("Holder");

        // To fetch the two positions for setting it as required...
        holderPositions = GameObject.FindGameObjectsWithTag("Position");
        // The search returns them in no set order, so sort them from the lowest up...
        System.Array.Sort(holderPositions, (a, b) => a.transform.position.y.CompareTo(b.transform.position.y));
    }

    void Update()
    {
        // Continously checking if the adready status of our ad manager has changed...
        if (AdManager.instance.adReady != previousValue)
        {
            Debug.Log("Changed");
            // Scenes without these buttons leave the list empty.
            if(buttons.Count > 0)
            {
                // When the position of the word holder is changed, we want to change the position of the buttons below...
                ChangeButtonPosition();
            }

            // The holder only exists in the actual game scene...
            if(holder != null)
            {
                Debug.Log("Holder");
                ChangeWordHolderPosition();
            }
            previousValue = AdManager.instance.adReady;

        }

    }

    // To change the position of the holder depending on the ad load...
    public void ChangeWordHolderPosition()
    {
        // If ad is ready, we take the holder and place it exactly on top of our ad banner...
        if (AdManager.instance.adReady)
        {
            // At least two objects must be tagged Position: the higher one, index 1, above the
            // bottom banner while it is ready, the lower one, index 0, otherwise.
            holder.transform.position = holderPositions[1].transform.position;
        }
        else
        {
            holder.transform.position = holderPositions[0].transform.position;
        }
    }

    // To change the position of the buttons when the ad banner is there...
    public void ChangeButtonPosition()
    {
        // If ad banner is there we have to move our butttons beneath it...
        if (AdManager.instance.adReady)
        {
            // The count is fixed at two, so buttons, adPositions and noAdPositions each need at
            // least two entries.
            for (int i = 0; i < 2; i++)
            {
                // Change the position of our buttons...
                buttons[i].position = adPositions[i].position; 
            }
        }
        else
        {
            // If ad banner is not ready, we just place our buttons at their default positions i.e. they are fixed...
            for (int i = 0; i < 2; i++)
            {
                buttons[i].position = noAdPositions[i].position;
            }
        }
    }
}
