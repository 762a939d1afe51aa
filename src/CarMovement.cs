/*
 * Drives a car along negative x at a fixed speed, steers it sideways on z from the keyboard, and
 * reacts to tagged objects it hits. Update only records key presses into flags, and FixedUpdate
 * turns them into forces and clears them, so each press is applied on a physics step. Pickups
 * raise the score, set speed flags or play clips, while obstacles or leaving the bounds set
 * gameover and schedule Restart, which reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CarMovement : MonoBehaviour
{
    bool gameover;
    public int score;
    bool pressed_d_button;
    bool pressed_a_button;
    Rigidbody RigidbodyComponent;
    AudioSource audioSource;
    public AudioSource src;
    public AudioClip sound1;
    public AudioClip sound2;
    public AudioClip sound3;
    public AudioSource whatta;
    public AudioClip meme1;
    public AudioClip meme2;
    /// <summary>
    /// Nothing in this class clears either boost flag, so a boost lasts until the scene reloads.
    /// </summary>
    bool speedboost;
    bool speedboost2;



    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        RigidbodyComponent = GetComponent<Rigidbody>();
        score = PlayerPrefs.GetInt("HighScore");
        score = 0;
    }

    // Update is called once per frame
    void Update()
    {
       
        // GetKey stays true while the key is held, and the flag holds until the next FixedUpdate,
        // so a press on a frame with no physics step still takes effect.
        if (Input.GetKey("d"))
        {
            pressed_d_button = true;
        }

        if (Input.GetKey("a"))
        {
            pressed_a_button = true;
        }
        if (Input.GetKey("p"))
        {
            SceneManager.LoadScene(3);
        }

        if (Input.GetKey("e"))
        {
            transform.rotation = Quaternion.Euler(0, 90, 0);
        }
    }

    void FixedUpdate()
    {
        if (!gameover)
        {
            // Only x is overwritten, so gravity on y and the sideways push on z carry over between
            // steps.
            RigidbodyComponent.velocity = new Vector3(-35, RigidbodyComponent.velocity.y, RigidbodyComponent.velocity.z);
        }
        else
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }


        if (pressed_d_button)
        {

            // ForceMode.Force scales by the step time, so each held step adds a small change to z
            // velocity rather than a fixed jump.
            RigidbodyComponent.AddForce(0, 0, 68, ForceMode.Force);
            pressed_d_button = false;
        }

        if (pressed_a_button)
        {

            RigidbodyComponent.AddForce(0, 0, -68, ForceMode.Force);
            pressed_a_button = false;

        }

        if (speedboost)
        {
            RigidbodyComponent.velocity = new Vector3(-45, RigidbodyComponent.velocity.y, RigidbodyComponent.velocity.z);
        }
        // This check runs after the first boost, so when both flags are set the speed is -55.
        if (speedboost2)
        {
            RigidbodyComponent.velocity = new Vector3(-55, RigidbodyComponent.velocity.y, RigidbodyComponent.velocity.z);
        }

        // Passing x of -1400 or falling below y of -1 ends the run.
        if (RigidbodyComponent.position.x <= -1400 || RigidbodyComponent.position.y <= -1)
        {

            gameover = true;
            RigidbodyComponent.velocity = Vector3.zero;
            Invoke("Restart", 2);
        }

    }

    void OnCollisionEnter(Collision collision)
    {
        // Each tag is checked by exact string match in its own if, so the branches do not exclude
        // one another.
        if (collision.collider.tag == "Block")
        {
            Invoke("Restart", 3);
            gameover = true;
            audioSource.Play();
        }
        if (collision.collider.tag == "Coin")
        {
            score = score + 1;
            Destroy(collision.gameObject);
            src.clip = sound1;
            src.Play();
        }
        if (collision.collider.tag == "SpeedBoost")
        {
            speedboost = true;
            Destroy(collision.gameObject);
            src.clip = sound2;
            src.Play();
        }
        if (collision.collider.tag == "Whatta hell")
        {
            Destroy(collision.gameObject);
            whatta.clip = meme1;
            whatta.Play();
        }
        if (collision.collider.tag == "x")
        {
            Invoke("Restart", 2);
            gameover = true;

        }
        if (collision.collider.tag == "y")
        {
            Invoke("Restart", 2);
            gameover = true;

        }
        if (collision.collider.tag == "SP2")
        {
            Destroy(collision.gameObject);
            speedboost2 = true;

        }
        if (collision.collider.tag == "Ben Ekonomistim")
        {
            Destroy(collision.gameObject);
            whatta.clip = meme2;
            whatta.Play();
        }
    }

    void Restart()
    {
        // Reloading by name rebuilds the scene, so this component's fields start over and Start
        // runs again.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        gameover = false;
    }


}
