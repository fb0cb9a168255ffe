/*
 * Runs a timed meteor-shower reward round. Start sums twice the Mass of every object tagged
 * MassObject or SingleMass, and Update re-sums it each frame to show how much has been lost.
 * GenerateShower spawns one meteor and, through WaitTime, calls itself again every 0.1 seconds for
 * 25 meteors. Its first call starts WaitEarn, which after 15 seconds runs EarnFinal to bank the
 * coins and stop earning. After that, Update sets isStatic on every remaining mass object each
 * frame. Coins are kept in PlayerPrefs under Currency, the same key Shop reads and writes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RewardController : MonoBehaviour {
    public Text CoinTxt;
    public Text MassText;
    public GameObject massPrefab;
    private int amount;
    private int showerCount;
    private float TotalMass;
    private float NewMass;
    public Button LaunchButton;
    /// <summary>
    /// Cleared only by EarnFinal; while it is true, Update keeps recomputing the lost mass.
    /// </summary>
    private bool stillEarning = true;

    System.DateTime referenceTime = new System.DateTime(2016, 1, 1);

    // Use this for initialization
    void Start () {
        Time.timeScale = 1;
        if (PlayerPrefs.HasKey ("Currency")) {
            amount = PlayerPrefs.GetInt ("Currency");
        } else {
            amount = 0;
            PlayerPrefs.SetInt ("Currency", amount);
        }


        List<GameObject> masses = new List<GameObject>();
        masses.AddRange (GameObject.FindGameObjectsWithTag ("MassObject"));
        masses.AddRange (GameObject.FindGameObjectsWithTag ("SingleMass"));
       
        foreach (GameObject g in masses) {
            TotalMass += g.GetComponent<GravityAttraction> ().Mass*2;
        }

        // NewMass starts equal to TotalMass, so the lost mass is zero until Update recomputes it.
        NewMass = TotalMass;
    }
	
	// Update is called once per frame
	void Update () {
        CoinTxt.text = amount.ToString();
        if (stillEarning) {

            List<GameObject> masses = new List<GameObject>();
            masses.AddRange (GameObject.FindGameObjectsWithTag ("MassObject"));
            masses.AddRange(GameObject.FindGameObjectsWithTag ("SingleMass"));
            NewMass = 0;
            foreach (GameObject g in masses) {
                NewMass += g.GetComponent<GravityAttraction> ().Mass*2;
            }
            if (TotalMass - NewMass > 0) {
                // With a lost mass of 12.5, x = 100 and Log10 gives 2, so the text is Round(100 /
                // 3) = 33 followed by *10^2 kg. The guard keeps Log10 away from zero.
                MassText.text = Math.Round (((TotalMass - NewMass) * 8) / Math.Floor (Math.Log10 ((TotalMass - NewMass) * 8) + 1), 0) + "*10^" + Math.Floor (Math.Log10 ((TotalMass - NewMass) * 8)) + " kg";
            }

        } else {
            
            List<GameObject> masses = new List<GameObject>();
            masses.AddRange (GameObject.FindGameObjectsWithTag ("MassObject"));
            masses.AddRange (GameObject.FindGameObjectsWithTag ("SingleMass"));
            foreach (GameObject g in masses) {
                g.GetComponent<GravityAttraction> ().isStatic = true;
            }
           
        }
    }

    public void GoBack () {
        SceneManager.LoadScene ("earnCoins");
    }
        

    IEnumerator WaitEarn () {
        yield return new WaitForSeconds (15);
        EarnFinal ();

    }

    void EarnFinal () {
        stillEarning = false;

        LaunchButton.GetComponentInChildren<Text> ().text = "You earned " + Math.Round (((TotalMass - NewMass) * 8) / Math.Floor (Math.Log10 ((TotalMass - NewMass) * 8) + 1), 0) + " coins!";
        // This is the same quotient as the display, so the 12.5 example pays 33 coins; the balance
        // is saved at once so Shop sees it.
        amount += (int)Math.Round (((TotalMass - NewMass) * 8) / Math.Floor (Math.Log10 ((TotalMass - NewMass) * 8) + 1), 0);
        PlayerPrefs.SetInt ("Currency", amount);


    }

    public void GenerateShower () {
        LaunchButton.interactable = false;
        LaunchButton.GetComponentInChildren<Text> ().text = "Launching... ";
        float x = UnityEngine.Random.Range (0, Screen.width); //random x on screen
        // This is 20 pixels above the top edge, so each meteor enters from off screen.
        float y = Screen.height+20;

        Vector2 screenPos = new Vector2 (x, y);
        Vector2 worldPos = Camera.main.ScreenToWorldPoint (screenPos);

  
        GameObject newMass = Instantiate (massPrefab);
        newMass.transform.position = worldPos;
        // Retagging keeps meteors out of the MassObject and SingleMass sums.
        newMass.tag = "MeteorShower";

        GravityAttraction GA = newMass.GetComponent<GravityAttraction> ();

        GA.scaleWithMass = false;
        newMass.name += "(shower)";
        GA.Mass = 4;
           
        //Add it to the queue
        GetComponent<SelfDestruct> ().meteors.Add (newMass);

        // Counts the meteors in this burst. The first one starts the 15 second WaitEarn timer, and
        // after the 25th the counter resets and no further WaitTime is started.
        showerCount++;

        if (showerCount == 1) {
            StartCoroutine (WaitEarn ());

        }
        if (showerCount < 25) {
            StartCoroutine (WaitTime ());
        } else {
            showerCount = 0;
        }
        
        // Seconds between now and the fixed referenceTime, computed as reference minus now and
        // saved as a float under LastTime for every meteor.
        float reward = (float) (referenceTime - DateTime.Now).TotalSeconds;

        PlayerPrefs.SetFloat ("LastTime", (float) reward);
    }

    IEnumerator WaitTime () {
        yield return new WaitForSeconds (0.1f);
        GenerateShower ();
    }



}
