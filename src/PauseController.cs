/*
 * Freezes gameplay by setting Time.timeScale to 0 and showing an alert and background overlay.
 * Resume undoes this and resets the player's offset.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseController : MonoBehaviour
{
    public bool paused;
    public GameObject pauseIcon;
    public GameObject alertBox;
    public GameObject background;
    PlayerController pc;
    
    void Start()
    {
        // Found once by object name; Resume relies on it being set.
        pc = GameObject.Find("Player").GetComponent<PlayerController>();
    }
    void Update()
    {

    }
    public void Pause()
    {
        paused = true;
        pauseIcon.GetComponent<Button>().interactable = false;
        Time.timeScale = 0;
        alertBox.SetActive(true);
        background.SetActive(true);
    }
    public void Resume()
    {
        paused = false;
        pauseIcon.GetComponent<Button>().interactable = true;
        // Resume sets the time scale to 0.6, not 1.
        Time.timeScale = 0.6f;
        alertBox.SetActive(false);
        background.SetActive(false);
        // The offset is this object's x and y minus the player's, with z left at 0.
        pc.offset = new Vector3(this.transform.position.x - GameObject.Find("Player").transform.position.x,  this.transform.position.y - GameObject.Find("Player").transform.position.y);
    }

}
