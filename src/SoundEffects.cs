using UnityEngine;
using UnityEngine.Audio;

public class SoundEffects : MonoBehaviour
{
    public AudioSource src;
    public AudioClip sound1;
    public AudioClip sound2;
    public AudioClip sound3;
    // Start is called before the first frame update
    void Start()
    {
        
        

    }

    // Update is called once per frame
    void Update()
    {
       
    }

    void OnCollisionEnter(Collision collision)
    {

        // The tag must match exactly; the pickup's sound effect then plays on src.
        if(collision.collider.tag == "Ben Ekonomistim")
        {
            src.clip = sound3;
            src.Play();
        }
    }

}
