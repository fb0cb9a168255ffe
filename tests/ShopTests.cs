/*
 * Checks the shop scene: its three tabs, the label under each item, buying through the money
 * button and a confirmation box, declining, having too few coins, selecting owned items, and that
 * the chosen planet, atmosphere and comet appear in the game. Owned items are saved as string keys
 * holding their names, choices as the prePlan, preMat and preAtmo indices, and coins as Currency.
 * Each test starts with nothing saved, so earth, defaultComet and blue are the selected items.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests {

    public ShopTests () {
        Play.Fresh ();
    }

    /// <summary>
    /// Reads the text of the item's child named price, which shows "Selected", "Select" or the
    /// item's cost.
    /// </summary>
    static string Price (string item) {
        return Shop.getChildGameObject (GameObject.Find (item), "price").GetComponent<Text> ().text;
    }

    [Fact]
    public void TabsShowTheirItemsColourTheirButtonAndRefreshLabels () {
        // The shop opens on PLANETS, and purple, a comet, is absent until its tab is shown.
        Play.Run ("load shop", "frames 1");
        Assert.Equal ("PLANETS", Play.TextOf ("tab"));
        Assert.Equal ("Selected", Price ("earth"));
        Assert.Null (GameObject.Find ("purple"));

        // Switching tabs hides the other tabs' items, renames the tab label and gives only the
        // active tab's button the highlight colour.
        Play.Run ("click COMETS", "frames 1");
        Assert.Null (GameObject.Find ("earth"));
        Assert.Null (GameObject.Find ("blue"));
        Assert.Equal ("COMETS", Play.TextOf ("tab"));
        Assert.Equal (new Color (1, 0.8f, 0), Play.Get<Button> ("COMETS").colors.normalColor);
        Assert.NotEqual (new Color (1, 0.8f, 0), Play.Get<Button> ("PLANETS").colors.normalColor);
        Assert.Equal ("Selected", Price ("defaultComet"));

        Play.Run ("click ATMOSPHERES", "frames 1");
        Assert.Null (GameObject.Find ("purple"));
        Assert.Equal ("ATMOSPHERES", Play.TextOf ("tab"));
        Assert.Equal ("Selected", Price ("blue"));
    }

    [Fact]
    public void LabelsReadSelectedSelectOrPrice () {
        // Owned planets are saved under their display names, and prePlan 2 selects fantasy, so
        // earth and gas planet read Select while toxic, not owned, shows its price of 300.
        PlayerPrefs.SetString ("Gas Planet", "Gas Planet");
        PlayerPrefs.SetString ("Fantasy", "Fantasy");
        PlayerPrefs.SetInt ("prePlan", 2);
        Play.Run ("load shop", "frames 1");
        Assert.Equal ("Select", Price ("earth"));
        Assert.Equal ("Select", Price ("gas planet"));
        Assert.Equal ("Selected", Price ("fantasy"));
        Assert.Equal ("300", Price ("toxic"));
    }

    [Fact]
    public void YesBuysTheItemChargesAndSavesIt () {
        // One click of money gives 100 coins, exactly the gas planet's price; clicking the item
        // asks Sure?, and yes spends all 100.
        Play.Run ("load shop", "frames 1", "click money", "frames 1", "click gas planet", "frames 1");
        Assert.True (Play.Get<Text> ("Sure?").enabled);
        Play.Run ("click yes", "frames 1");
        Assert.Equal ("0", Play.TextOf ("Amount"));
        Assert.Equal (0, PlayerPrefs.GetInt ("Currency"));
        Assert.Equal ("Selected", Price ("gas planet"));
        Assert.Equal ("Select", Price ("earth"));
        Assert.True (PlayerPrefs.HasKey ("Gas Planet"));
        // Buying also selects the item: gas planet is index 1, and all three choice keys are
        // written.
        Assert.Equal (1, PlayerPrefs.GetInt ("prePlan"));
        Assert.True (PlayerPrefs.HasKey ("preMat") && PlayerPrefs.HasKey ("preAtmo"));
        Assert.Null (GameObject.Find ("yes"));
    }

    [Fact]
    public void NoChargesNothingAndTooFewCoinsShowNotEnough () {
        // With 100 coins fantasy costs too much, so NotEnough shows without a confirmation box and
        // is hidden again on frame 101.
        Play.Run ("load shop", "frames 1", "click money", "frames 1", "click fantasy", "frames 100");
        Assert.True (Play.Get<Text> ("NotEnough").enabled);
        Assert.Null (GameObject.Find ("yes"));
        Play.Run ("frames 1");
        Assert.False (Play.Get<Text> ("NotEnough").enabled);
        Assert.Null (GameObject.Find ("box"));

        // No leaves the coins, the ownership and the price unchanged and closes the box.
        Play.Run ("click gas planet", "frames 1", "click no", "frames 1");
        Assert.Equal ("100", Play.TextOf ("Amount"));
        Assert.Equal (100, PlayerPrefs.GetInt ("Currency"));
        Assert.Null (GameObject.Find ("yes"));
        Assert.False (Play.Get<Text> ("Sure?").enabled);
        Assert.Equal ("100", Price ("gas planet"));
        Assert.False (PlayerPrefs.HasKey ("Gas Planet"));

        // The declined item is neither relabelled "Select" nor saved along with a later choice.
        Play.Run ("click earth", "frames 1");
        Assert.Equal ("100", Price ("gas planet"));
        // After gas planet is declined, choosing defaultComet saves prePlan as 0, not as the
        // declined index 1.
        Play.Run ("click gas planet", "frames 1", "click no", "click COMETS", "frames 1", "click defaultComet", "frames 1");
        Assert.Equal (0, PlayerPrefs.GetInt ("prePlan"));
    }

    [Fact]
    public void ChoosingAnOwnedItemSelectsItAtOnce () {
        PlayerPrefs.SetString ("Purple", "Purple");
        // An owned comet is selected without a confirmation; this sets preMat to 1 and writes the
        // other two keys as well.
        Play.Run ("load shop", "click COMETS", "frames 1", "click purple");
        Assert.Equal ("Selected", Price ("purple"));
        Assert.Equal ("Select", Price ("defaultComet"));
        Assert.Equal (1, PlayerPrefs.GetInt ("preMat"));
        Assert.True (PlayerPrefs.HasKey ("prePlan") && PlayerPrefs.HasKey ("preAtmo"));
    }

    [Fact]
    public void MoneyAddsAHundredCoins () {
        // Each click adds 100 coins, even when both come within one frame.
        Play.Run ("load shop", "click money", "click money", "frames 1");
        Assert.Equal ("200", Play.TextOf ("Amount"));
        Assert.Equal (200, PlayerPrefs.GetInt ("Currency"));
    }

    [Fact]
    public void ChosenLooksShowInTheGame () {
        // With nothing saved, the planet, atmosphere and comet show their 0 sprites; saved indices
        // 2, 3 and 4 pick the matching sprites at the next load.
        Play.Run ("load game");
        Assert.Equal ("planet0", Play.Get<SpriteRenderer> ("Player").sprite.name);
        Assert.Equal ("atmosphere0", Play.Get<SpriteRenderer> ("atmosphere").sprite.name);
        Assert.Equal ("comet0", Play.Get<SpriteRenderer> ("comet(Clone)").sprite.name);

        PlayerPrefs.SetInt ("prePlan", 2);
        PlayerPrefs.SetInt ("preAtmo", 3);
        PlayerPrefs.SetInt ("preMat", 4);
        Play.Run ("load game");
        Assert.Equal ("planet2", Play.Get<SpriteRenderer> ("Player").sprite.name);
        Assert.Equal ("atmosphere3", Play.Get<SpriteRenderer> ("atmosphere").sprite.name);
        Assert.Equal ("comet4", Play.Get<SpriteRenderer> ("comet(Clone)").sprite.name);
    }
}
