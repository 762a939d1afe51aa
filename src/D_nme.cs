/*
 * Spins its object by a fixed amount each frame, chosen by tag: y around y, x around x, SpeedBoost
 * around z.
 */
using UnityEngine;

public class Dönme : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (this.gameObject.tag == "y")
        {
            this.transform.Rotate(0, 1, 0);
        }
        if (this.gameObject.tag == "x")
        {
            this.transform.Rotate(5, 0, 0);
        }
        if (this.gameObject.tag == "SpeedBoost")
        {
            this.transform.Rotate(0, 0, 2);
        }
    }
}
