using UnityEngine;

public class PlayerAtmosUpdater : MonoBehaviour
{
    public Sprite[] sprites;
    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.HasKey("preAtmo"))
        {
            // The saved index must lie within sprites, or indexing throws.
            GetComponent<SpriteRenderer>().sprite = sprites[PlayerPrefs.GetInt("preAtmo")];
        }
        else
        {
            // With no save, the first sprite is used, so the array needs at least one entry.
            GetComponent<SpriteRenderer>().sprite = sprites[0];
        }
            
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
