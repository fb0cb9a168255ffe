/*
 * Drives a shop for planets, comets and atmospheres, where each item's child Text named price
 * shows a number, Select or Selected. OnFocusChange is called by ShopContentManager when the tab
 * changes. It reads the saved indices prePlan, preMat and preAtmo into ChangeMaterial and relabels
 * that tab's items. tryBuy tells price labels from the others by whether the text parses as a
 * number. It then either opens a yes/no dialog answered through buy or switches the selection
 * directly. The coin balance is written back to PlayerPrefs every frame, so any change to currency
 * persists.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour {

    public Button btn;
    /// <summary>
    /// Static, so the values outlive scene loads; 0 is each tab's default item (earth,
    /// defaultComet, blue).
    /// </summary>
    public static int matNum;
    public static int planNum;
    public static int atmoNum;

    UnityEngine.UI.Text lastBtnText;
    /// <summary>
    /// Set true whenever a selection or purchase goes through; nothing in this class clears it.
    /// </summary>
    public static bool allowed=false;

    public GameObject box;
    public GameObject hideImage;
    private Text notEnough;
    private Text sure;
    /// <summary>
    /// Label of the previously selected item, kept while the confirm dialog is open so buy can
    /// relabel it or restore lastSelect.
    /// </summary>
    private Text toChangeToSelect;

    private Button yes;
    private Button no;

    int currency;

    bool test;

    /// <summary>
    /// Price parsed by the latest tryBuy and charged by buy on yes.
    /// </summary>
    int price;

    Text Amount;
    /// <summary>
    /// Frames left before the not-enough message hides; tryBuy sets it to 100.
    /// </summary>
    private int delay = 10;

    /// <summary>
    /// Price label of the item currently shown as Selected; tryBuy may point it at an item whose
    /// purchase is not yet confirmed.
    /// </summary>
    private Text lastSelect;

    // Use this for initialization
    void Start () {
        // These lookups use GameObject.Find, which only finds active objects, so they run before
        // the same objects are hidden below.
        yes = GameObject.Find ("yes").GetComponent<Button> ();
        no = GameObject.Find ("no").GetComponent<Button> ();
        notEnough = GameObject.Find ("NotEnough").GetComponent<Text> ();
        notEnough.enabled = false;
        sure = GameObject.Find ("Sure?").GetComponent<Text> ();
        sure.enabled = false;
        box.SetActive (false);
        hideImage.SetActive (false);
        yes.gameObject.SetActive (false);
        no.gameObject.SetActive (false);

        Amount = GameObject.Find ("Amount").GetComponent<Text> ();

        // A missing Currency key means zero; Update then writes that value back.
        if (PlayerPrefs.HasKey ("Currency")) {
            currency = PlayerPrefs.GetInt ("Currency");
        } else {
            currency = 0;
        }

        // The static indices are reset only when no choice was saved; otherwise they keep their
        // current value until OnFocusChange loads the saved one.
        if (!PlayerPrefs.HasKey ("prePlan")) {
            planNum = 0;
        }

        if (!PlayerPrefs.HasKey ("preMat")) {
            matNum = 0;
        }
        if (!PlayerPrefs.HasKey ("preAtmo")) {
            atmoNum = 0;
        }
    }

    // Update is called once per frame
    void Update () {
        
        Amount.text = System.Convert.ToString (currency);
        // Saved every frame, so a purchase or ezMoney is persisted without a separate save call.
        PlayerPrefs.SetInt ("Currency", currency);

        if (notEnough.enabled) {
      
            // Counts down one per frame: after tryBuy sets 100, the message and box hide 101
            // frames later.
            if(delay <= 0)
            {
                notEnough.enabled = false;
                box.SetActive (false);
                hideImage.SetActive (false);
            }
            delay--;
        }
    }

    /// <summary>
    /// foc is a tab name from ShopContentManager; any other value does nothing.
    /// </summary>
    public void OnFocusChange (string foc) {
        
        if (foc == "PLANETS") {
            
            // The saved choice overwrites both ChangeMaterial's static field and the local index,
            // keeping the two in step.
            if (PlayerPrefs.HasKey ("prePlan")) {
                ChangeMaterial.chosenPlanet = PlayerPrefs.GetInt ("prePlan");
                planNum = ChangeMaterial.chosenPlanet;
            }
            // Planet indices are 0 earth, 1 gas planet, 2 fantasy, 3 toxic, 4 ice age and 5 ring.
            // The matching label becomes Selected and is remembered in lastSelect.
            if (planNum == 0) {
                getChildGameObject (GameObject.Find ("earth"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("earth"), "price").GetComponent<Text> ();
            }

            // An item counts as owned when a PlayerPrefs key named after it exists, as written by
            // addBuy. Key spellings (Gas Planet) differ from object names (gas planet). Select is
            // written before the Selected check, so the current pick ends up Selected.
            if (PlayerPrefs.HasKey ("Gas Planet")) {
                getChildGameObject (GameObject.Find ("gas planet"), "price").GetComponent<Text> ().text = "Select";
            }
            if (planNum == 1) {
                getChildGameObject (GameObject.Find ("gas planet"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("gas planet"), "price").GetComponent<Text> ();
            }

            if (PlayerPrefs.HasKey ("Fantasy")) {
                getChildGameObject (GameObject.Find ("fantasy"), "price").GetComponent<Text> ().text = "Select";
            }
            if (planNum == 2) {
                getChildGameObject (GameObject.Find ("fantasy"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("fantasy"), "price").GetComponent<Text> ();
            }

            if (PlayerPrefs.HasKey ("Toxic")) {
                getChildGameObject (GameObject.Find ("toxic"), "price").GetComponent<Text> ().text = "Select";
            }
            if (planNum == 3) {
                getChildGameObject (GameObject.Find ("toxic"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("toxic"), "price").GetComponent<Text> ();
            }

            if (PlayerPrefs.HasKey ("Ice Age")) {
                getChildGameObject (GameObject.Find ("ice age"), "price").GetComponent<Text> ().text = "Select";
            }
            if (planNum == 4) {
                getChildGameObject (GameObject.Find ("ice age"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("ice age"), "price").GetComponent<Text> ();
            }

            if (PlayerPrefs.HasKey ("Ring")) {
                getChildGameObject (GameObject.Find ("ring"), "price").GetComponent<Text> ().text = "Select";
            }
            if (planNum == 5) {
                getChildGameObject (GameObject.Find ("ring"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("ring"), "price").GetComponent<Text> ();
            }

        }
        else if (foc == "COMETS") {
						  
            if (PlayerPrefs.HasKey ("preMat")) {
                ChangeMaterial.chosenMat = PlayerPrefs.GetInt ("preMat");
                matNum = ChangeMaterial.chosenMat;
            }
            if (PlayerPrefs.HasKey ("Purple")) {
                getChildGameObject (GameObject.Find ("purple"), "price").GetComponent<Text> ().text = "Select";
            }
            // Comet indices run from 1 purple to 5 desert, with 0 the defaultComet, which has no
            // ownership check.
            if (matNum == 1) {
                getChildGameObject (GameObject.Find ("purple"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("purple"), "price").GetComponent<Text> ();
            }

            if (PlayerPrefs.HasKey ("Pink")) {
                getChildGameObject (GameObject.Find ("pink"), "price").GetComponent<Text> ().text = "Select";
            }
            if (matNum == 2) {
                getChildGameObject (GameObject.Find ("pink"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("pink"), "price").GetComponent<Text> ();
            }

            if (PlayerPrefs.HasKey ("Green")) {
                getChildGameObject (GameObject.Find ("green"), "price").GetComponent<Text> ().text = "Select";
            }
            if (matNum == 3) {
                getChildGameObject (GameObject.Find ("green"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("green"), "price").GetComponent<Text> ();
            }

            if (PlayerPrefs.HasKey ("Frozen")) {
                getChildGameObject (GameObject.Find ("frozen"), "price").GetComponent<Text> ().text = "Select";
            }
            if (matNum == 4) {
                getChildGameObject (GameObject.Find ("frozen"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("frozen"), "price").GetComponent<Text> ();
            }

            if (PlayerPrefs.HasKey ("Desert")) {
                getChildGameObject (GameObject.Find ("desert"), "price").GetComponent<Text> ().text = "Select";
            }
            if (matNum == 5) {
                getChildGameObject (GameObject.Find ("desert"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("desert"), "price").GetComponent<Text> ();
            }

            if (matNum == 0) {
                getChildGameObject (GameObject.Find ("defaultComet"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("defaultComet"), "price").GetComponent<Text> ();
            }


        } else if (foc == "ATMOSPHERES") {

            if (PlayerPrefs.HasKey ("preAtmo")) {
                ChangeMaterial.chosenAtmo = PlayerPrefs.GetInt ("preAtmo");
                atmoNum = ChangeMaterial.chosenAtmo;
            }
            if (PlayerPrefs.HasKey ("Amber")) {
                getChildGameObject (GameObject.Find ("amber"), "price").GetComponent<Text> ().text = "Select";
            }
            // Atmosphere indices run from 1 amber to 5 golden, with 0 the blue default.
            if (atmoNum == 1) {
                getChildGameObject (GameObject.Find ("amber"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("amber"), "price").GetComponent<Text> ();
            }

            if (PlayerPrefs.HasKey ("Coral")) {
                getChildGameObject (GameObject.Find ("coral"), "price").GetComponent<Text> ().text = "Select";
            }
            if (atmoNum == 2) {
                getChildGameObject (GameObject.Find ("coral"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("coral"), "price").GetComponent<Text> ();
            }

            if (PlayerPrefs.HasKey ("Sprouting")) {
                getChildGameObject (GameObject.Find ("sprouting"), "price").GetComponent<Text> ().text = "Select";
            }
            if (atmoNum == 3) {
                getChildGameObject (GameObject.Find ("sprouting"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("sprouting"), "price").GetComponent<Text> ();
            }

            if (PlayerPrefs.HasKey ("Icy")) {
                getChildGameObject (GameObject.Find ("icy"), "price").GetComponent<Text> ().text = "Select";
            }
            if (atmoNum == 4) {
                getChildGameObject (GameObject.Find ("icy"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("icy"), "price").GetComponent<Text> ();
            }

            if (PlayerPrefs.HasKey ("Golden")) {
                getChildGameObject (GameObject.Find ("golden"), "price").GetComponent<Text> ().text = "Select";
            }
            if (atmoNum == 5) {
                getChildGameObject (GameObject.Find ("golden"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("golden"), "price").GetComponent<Text> ();
            }
            if (atmoNum == 0) {
                getChildGameObject (GameObject.Find ("blue"), "price").GetComponent<Text> ().text = "Selected";
                lastSelect = getChildGameObject (GameObject.Find ("blue"), "price").GetComponent<Text> ();
            }
                
                
        }




    }

   

    /// <summary>
    /// strPrice is the item's price label; int.Parse is what separates the two paths.
    /// </summary>
    public void tryBuy (Text strPrice) {

      
        try {
            // A non-number such as Select or Selected throws here and lands in the catch, which
            // treats the item as owned and switches to it at no cost.
            price = int.Parse (strPrice.GetComponent<Text> ().text);

            // For example, a currency of 250 and a label of 100 open the dialog, and buy with yes
            // leaves 150.
            if (currency >= price) {

                box.SetActive (true);
                hideImage.SetActive (true);

                sure.enabled = true;
                yes.gameObject.SetActive (true);
                no.gameObject.SetActive (true);

                toChangeToSelect = lastSelect;
                Debug.Log (toChangeToSelect);

                // From this point lastSelect points to the item being bought, even before the
                // purchase is confirmed. buy() points it back if the answer is no.
                lastSelect = strPrice.GetComponent<Text> ();

            } else {

                box.SetActive (true);
                hideImage.SetActive (true);
                notEnough.enabled = true;
                // Restarts the countdown that Update uses to hide this message.
                delay = 100;

            }

        }
        catch {

            // The inner try covers lastSelect still being null when nothing in the tab was marked
            // Selected.
            try{
                lastSelect.text = "Select";
            }catch{}

            strPrice.GetComponent<Text> ().text = "Selected";
            allowed = true;
            lastSelect = strPrice.GetComponent<Text> ();
            // Persists the three ChangeMaterial choices as they currently stand, whichever tab was
            // used.
            PlayerPrefs.SetInt ("preMat", ChangeMaterial.chosenMat);
            PlayerPrefs.SetInt ("prePlan", ChangeMaterial.chosenPlanet);
            PlayerPrefs.SetInt ("preAtmo", ChangeMaterial.chosenAtmo);

        }

    }

    /// <summary>
    /// Answers the dialog that tryBuy opened; btnName is yes, and anything else counts as no.
    /// </summary>
    public void buy (string btnName) {
        print (btnName);

        if (btnName == "yes") {
            allowed = true;
            // Swapping labels makes the bought item show Selected, and its label no longer parses
            // as a price on later clicks.
            toChangeToSelect.text = "Select";
            lastSelect.text = "Selected";
            currency -= price;

            PlayerPrefs.SetInt ("preMat", ChangeMaterial.chosenMat);
            PlayerPrefs.SetInt ("prePlan", ChangeMaterial.chosenPlanet);
            PlayerPrefs.SetInt ("preAtmo", ChangeMaterial.chosenAtmo);

        } else {
            // No purchase: lastSelect goes back to the item that was selected before tryBuy.
            lastSelect = toChangeToSelect;
        }

        // Both answers close the dialog.
        box.SetActive (false);
        hideImage.SetActive (false);
        sure.enabled = false;
        yes.gameObject.SetActive (false);
        no.gameObject.SetActive (false);

    }


    /// <summary>
    /// Marks an item as owned by storing its name under itself; OnFocusChange only checks that the
    /// key exists.
    /// </summary>
    public static void addBuy(string name)
    {
        PlayerPrefs.SetString(name,name);
    }

    public void OnClicked (UnityEngine.UI.Button button) {
        print (button.GetComponentInChildren<Text> ().text);
     
    }

    /// <summary>
    /// Adds 100 coins; Update saves the new balance on the next frame.
    /// </summary>
    public void ezMoney () {
        currency += 100;
    }

    public static GameObject getChildGameObject (GameObject fromGameObject, string withName) {
        // Passing true includes inactive descendants, and the result also holds the object itself.
        // The first name match in that order wins, and null is returned if there is none.
        Transform[] ts = fromGameObject.transform.GetComponentsInChildren<Transform> (true);
        foreach (Transform t in ts) if (t.gameObject.name == withName) return t.gameObject;
        return null;
    }

}
