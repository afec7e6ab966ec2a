/*
 * Tracks whether one stilt is touching an object tagged Ground, for EgrangMovement to wait on, and
 * makes the shared Body fall when the rotation's z value lies strictly between 5 and 300.
 */
using UnityEngine;

public class Egrang : MonoBehaviour 
{
    public bool inGround;

	// Update is called once per frame
    void Update()
    {
        if (transform.rotation.z < 300f)
        {
            if (transform.rotation.z > 5f)
            {
                Singleton<Body>.Instance.Fall();
                Debug.LogError("Jatuh");
            }
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            inGround = true;
        }
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            inGround = false;
        }
    }
}
