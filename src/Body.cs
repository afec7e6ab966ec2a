/*
 * Makes the character's body collapse: the first contact with an object tagged Ground, or a direct
 * call to Fall, loosens the body physics, removes its collider and registered joints, and notifies
 * fallingCallback.
 */
using UnityEngine;
using System.Collections.Generic;

public class Body : Singleton<Body> 
{
    public delegate void FallingCallback();
    public FallingCallback fallingCallback;

    private bool isDestroyed;
    public List<Joint2D> Joints = new List<Joint2D>();
    public Collider2D collder;
	

	// Use this for initialization
    void Start()
    {
	
    }
	
	// Update is called once per frame
    void Update()
    {
	
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // isDestroyed stops later ground contacts from running Fall again.
        if (isDestroyed == false && coll.gameObject.tag == "Ground")
        {
            Fall();
        }
    }

    public void Fall()
    {
        isDestroyed = true;
        rigidbody2D.mass = 1f;
        rigidbody2D.gravityScale = 2f;
        Destroy(collder);
        for (int a = 0; a < Joints.Count; a++)
        {
            Destroy(Joints[a]);
        }

        if (fallingCallback != null)
        {
            fallingCallback();
        }
    }
}
