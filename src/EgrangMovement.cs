/*
 * Walks the character on two stilts as a state machine advanced by Move. From StopLeft, a Move
 * starts rotating the right stilt; the next Move removes the left weight's gravity and waits in
 * StopingRight until Update sees the right stilt on the ground, then restores that gravity and
 * settles in StopRight; the left side mirrors this. Move does nothing while a Stoping state waits
 * for ground contact.
 */
using UnityEngine;

public class EgrangMovement : MonoBehaviour 
{
    public Egrang RightEgrang;
    public Egrang LeftEgrang;

    public Rigidbody2D PemberatLeft;
    public Rigidbody2D PemberatRight;

    public enum MovementState
    {
        RotatingLeft,
        RotatingRight,
        StopingLeft,
        StopingRight,
        StopLeft,
        StopRight
    }

    public MovementState state;
    private float rotationSpeed = 1f;
    private float limitY = 1f;
    private float gravityPemberat = 0.5f;

	// Use this for initialization
    void Start()
    {
        state = MovementState.StopLeft;
        RightEgrang.rigidbody2D.isKinematic = false;
        LeftEgrang.rigidbody2D.isKinematic = false;

        // The body stays kinematic until the first Move, so it holds its place before the player
        // starts.
        rigidbody2D.isKinematic = true;
    }
	
	// Update is called once per frame
    void Update()
    {
        if (state == MovementState.RotatingLeft)
        {
            // Turns the stilt by rotationSpeed degrees each frame, not scaled by frame time, and
            // lifts it 0.1 per frame while below limitY; at 60 fps that is 60 degrees a second.
            LeftEgrang.transform.Rotate(new Vector3(0, 0, rotationSpeed));

            if (LeftEgrang.transform.position.y < limitY)
            {
                LeftEgrang.transform.position += new Vector3(0, 0.1f, 0);
            }
        }
        else if (state == MovementState.StopingLeft && LeftEgrang.inGround == true)
        {
            state = MovementState.StopLeft;
            PemberatRight.gravityScale = gravityPemberat;
        }
        else if (state == MovementState.RotatingRight)
        {            
            RightEgrang.transform.Rotate(new Vector3(0, 0, rotationSpeed));

            if (RightEgrang.transform.position.y < limitY)
            {
                RightEgrang.transform.position += new Vector3(0, 0.1f, 0);
            }
        }
        else if (state == MovementState.StopingRight && RightEgrang.inGround == true)
        {
            state = MovementState.StopRight;
            PemberatLeft.gravityScale = gravityPemberat;
        }
    }

    public void Move()
    {
        RightEgrang.rigidbody2D.isKinematic = false;
        LeftEgrang.rigidbody2D.isKinematic = false;

        rigidbody2D.isKinematic = false;

        switch (state)
        {
            case MovementState.RotatingLeft:
                PemberatRight.gravityScale = 0;
                // Zeroing velocity as well as gravity stops the weight in place until gravity
                // returns when the stilt lands.
                PemberatRight.velocity = Vector2.zero;
                state = MovementState.StopingLeft;
                Singleton<StepSound>.Instance.Play();
                break;
            case MovementState.RotatingRight:
                PemberatLeft.gravityScale = 0f;
                PemberatLeft.velocity = Vector2.zero;
                state = MovementState.StopingRight;
                Singleton<StepSound>.Instance.Play();
                break;
            case MovementState.StopLeft:
                state = MovementState.RotatingRight;
                break;
            case MovementState.StopRight:
                state = MovementState.RotatingLeft;
                break;
        }
    }

    public void Stop()
    {
        // Forcing StopRight means the next Move begins a left rotation.
        state = MovementState.StopRight;
    }
}
