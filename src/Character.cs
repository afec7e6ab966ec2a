using UnityEngine;

public class Character : MonoBehaviour 
{
    public Body body;
    /// <summary>
    /// On a fall, stepping stops, so later taps cannot keep walking.
    /// </summary>
    public EgrangMovement egrangMovement;

	// Use this for initialization
	void Start ()
    {
        // Subscribes to its own body, which must be assigned before Start runs.
        body.fallingCallback += Fall;
	}

    private void Fall()
    {
        egrangMovement.Stop();
    }
	
	// Update is called once per frame
    void Update()
    {
	
    }

    public void Move()
    {
        egrangMovement.Move();
    }
}
