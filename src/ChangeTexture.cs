using UnityEngine;

/// <summary>
/// Puts the comet look chosen in the shop on the comets' shared material.
/// </summary>
public class ChangeTexture : MonoBehaviour {

  public Material cometMaterial;
  public Texture2D[] textures;

  // Use this for initialization
  void Start () {
    if(PlayerPrefs.HasKey("preMat")){
      cometMaterial.mainTexture = textures[PlayerPrefs.GetInt("preMat")];
    }
    else{
      cometMaterial.mainTexture = textures[0];
    }
  }

  public void SetToDefault () {
    cometMaterial.mainTexture = textures[0];
  }
}
