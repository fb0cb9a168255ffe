using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RetryController : MonoBehaviour {
  public Text scoreTxt, highTxt, coinTxt;
  // Use this for initialization
  void Start () {
    SetScoreTxt();
    SetHighTxt();
    SetCoinTxt();
  }

  // Update is called once per frame
  void Update () {
  }


  //Set score cheked from PlayerPrefs
  private void SetScoreTxt()
  {
    // SlingScore holds the last run's score only, not a total.
    if(PlayerPrefs.HasKey("SlingScore")){
      scoreTxt.text = PlayerPrefs.GetInt("SlingScore").ToString();
    }else{
      scoreTxt.text = "0";
    }
  }

  //Sets highscore
  private void SetHighTxt()
  {
    if(PlayerPrefs.HasKey("SlingHigh")){
      highTxt.text = PlayerPrefs.GetInt("SlingHigh").ToString();
    }else{
      highTxt.text = "0";
    }
  }
  //Sets coin amount
  private void SetCoinTxt()
  {
    // The coin count shown is the value saved at the end of the last run.
    if(PlayerPrefs.HasKey("SlingCoins")){
      coinTxt.text = PlayerPrefs.GetInt("SlingCoins").ToString();
    }else{
      coinTxt.text = "0";
    }
  }

  //Used in a button for the canvas to change scene to game scene
  public void GoPlay()
  {
    SceneManager.LoadScene("game");
  }


  //Used in a button for the canvas to change scene to menu scene
  public void GoMenu()
  {
    SceneManager.LoadScene("menu");
  }
}
