using UnityEngine;

/// <summary>
/// A shop item. Its click picks its look in its category before the shop tries to sell it, and once
/// the shop lets it through (Shop.allowed) the item is recorded as bought.
/// </summary>
public class ChangeMaterial : MonoBehaviour {

    public static int chosenMat;
    public static int chosenPlanet;
    public static int chosenAtmo;

    // "PLANETS", "COMETS" or "ATMOSPHERES", as the shop's tabs.
    public string category;
    public int index;
    // The key that Shop.OnFocusChange looks for, such as "Gas Planet".
    public string purchaseName;

    private static ChangeMaterial picked;

    public void Pick () {
        picked = this;
        // Each pick starts from the saved choices, so an earlier pick that was not bought is not
        // saved along with this one.
        chosenMat = PlayerPrefs.GetInt ("preMat");
        chosenPlanet = PlayerPrefs.GetInt ("prePlan");
        chosenAtmo = PlayerPrefs.GetInt ("preAtmo");
        if (category == "PLANETS") {
            chosenPlanet = index;
        } else if (category == "COMETS") {
            chosenMat = index;
        } else {
            chosenAtmo = index;
        }
    }

    // Update is called once per frame
    void Update () {
        if (Shop.allowed && picked == this) {
            Shop.addBuy (purchaseName);
            Shop.allowed = false;
        }
    }
}
