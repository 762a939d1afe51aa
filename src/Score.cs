using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public Text score;
    public CarMovement carMovement;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        score.text = carMovement.score.ToString();

        // This overwrites the stored value every frame with the current score, even when it is
        // lower.
        PlayerPrefs.SetInt("HighScore", carMovement.score);

    }
}
