using UnityEngine;

public class ParticleBehaviour : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Needs a ParticleSystem on this object. Once it stops playing, the whole object is
        // destroyed.
        if(!gameObject.GetComponent<ParticleSystem>().isPlaying){
            Destroy(gameObject);
        }
    }
}
