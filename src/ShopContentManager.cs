/*
 * Switches the shop between its COMETS, PLANETS and ATMOSPHERES tabs. SetFocus stores the tab
 * name. Each frame, Update highlights the tab button whose name equals focus and shows only that
 * tab's item group. When focus changes, it also notifies the Shop on the object tagged
 * GameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopContentManager : MonoBehaviour {


    public GameObject CometItems;
    public GameObject PlanetItems;
    public GameObject AtmosItems;

    public Color selectColor;
    public Text TabText;
    public Button[] Buttons;

    private Color startColor;

    private string lastFocus;

    public string focus = "PLANETS";

	// Use this for initialization
	void Start () {

        // Runs once with the starting tab; lastFocus is still null, so the first Update calls
        // OnFocusChange again.
        GameObject.FindWithTag ("GameController").GetComponent<Shop> ().OnFocusChange (focus);

        foreach (UnityEngine.UI.Button b in Buttons) {
            if (b.name == focus) {
                // startColor is copied from the focused button's own normal color before it is
                // overwritten, and Update later uses it for every other button.
                startColor = b.colors.normalColor;
                var colors = b.colors;
                colors.normalColor = selectColor;
                b.colors = colors;
            }else{
                var colors = b.colors;
                colors.normalColor = startColor;
                b.colors = colors;
            }

        }
    }
	
	// Update is called once per frame
	void Update () {
        foreach (UnityEngine.UI.Button b in Buttons) {
            if (b.name == focus) {
                var colors = b.colors;
                colors.normalColor = selectColor;
                b.colors = colors;
            }else{
                var colors = b.colors;
                colors.normalColor = startColor;
                b.colors = colors;
            }

        }

        // An unknown focus falls back to showing the planet items.
        switch (focus) {
            case "COMETS":
                CometItems.SetActive (true);
                PlanetItems.SetActive (false);
                AtmosItems.SetActive (false);
                break;
            case "PLANETS":
                CometItems.SetActive (false);
                PlanetItems.SetActive (true);
                AtmosItems.SetActive (false);
                break;
            case "ATMOSPHERES":
                CometItems.SetActive (false);
                PlanetItems.SetActive (false);
                AtmosItems.SetActive (true);
                break;
            default:
                CometItems.SetActive (false);
                PlanetItems.SetActive (true);
                AtmosItems.SetActive (false);
                break;
        }

        // Runs after the SetActive switch, so the new tab's items are active when Shop locates
        // them with GameObject.Find, which skips inactive objects.
        if (lastFocus != focus) {

            GameObject.FindWithTag ("GameController").GetComponent<Shop> ().OnFocusChange (focus);

        }
            
        lastFocus = focus;

        TabText.text = focus;
    }

    public void SetFocus (string foc) {
        focus = foc;
    }
}
