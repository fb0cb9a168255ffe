/*
 * Locks a button behind a cooldown measured from a "LastTime" value in PlayerPrefs. Every frame it
 * shows either the button's label or a countdown. Spans are seconds from a fixed date back to now,
 * so they are negative and fall as time passes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlanetTimer : MonoBehaviour
{
    public Text PlanetText;
    public Button PlanetButton;
    //Timer bools and values
    private float lastSpan, currentSpan;
    private DateTime referenceTime = new DateTime(2016, 1, 1);
    /// <summary>
    /// In seconds, so 18000 is five hours.
    /// </summary>
    public float waitDuration = 18000.0f;
    
    bool isAvailable = true;
    // Start is called before the first frame update
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        
        //Timer for Planet
        currentSpan = (float) (referenceTime - DateTime.Now).TotalSeconds;

        if(PlayerPrefs.HasKey("LastTime"))
        {
            // If LastTime holds a span computed the same way, this difference is the seconds
            // elapsed since it was stored.
            if(PlayerPrefs.GetFloat("LastTime") - currentSpan > waitDuration)
            {
                isAvailable = true;
            }
            else
            {
                isAvailable = false;
            }
        }
        else
        {
            // With no saved time, the button starts out available.
            isAvailable = true;
        }

        if(isAvailable)
        {
            PlanetText.text = "Planet Crusher";
            PlanetText.enabled = true;
            PlanetButton.interactable = true;
        }
        else
        {
            string unit = string.Empty;
            // Remaining seconds are the wait minus the elapsed time. For example, 3600 elapsed
            // gives 14400, shown as "4 hours".
            float time = waitDuration - (PlayerPrefs.GetFloat("LastTime") - currentSpan);
            // Under 60 seconds shows seconds, and under 3600 shows minutes. Otherwise it shows
            // hours, each rounded to a whole number, so 5000 seconds reads "1 hours".
            if((time / 60.0f) < 1.0f)
            {
                //Seconds
                unit = Math.Round(time, 0) + " seconds";
            }
            else if((time / 60.0f / 60.0f) < 1.0f)
            {
                //Minutes
                unit = Math.Round(time / 60.0f,0) + " minutes";
            }
            else
            {
                //Hours
                unit = Math.Round(time / 60.0f / 60.0f, 0) + " hours";
            }
            PlanetText.text = "Come back in " + unit;
            PlanetText.enabled = true;
            PlanetButton.interactable = false;
        }
    }
}
