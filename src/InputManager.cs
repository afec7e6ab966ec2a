using UnityEngine;

/// <summary>
/// Broadcasts each tap to every subscriber of OnMove. A tap with no subscribers does nothing.
/// </summary>
public class InputManager : Singleton<InputManager> 
{
    public delegate void MoveCallback();
    public event MoveCallback OnMove;

	// Use this for initialization
    void Start()
    {
	
    }
	
	// Update is called once per frame
    void Update()
    {
	
    }

    public void Move()
    {
        if (OnMove != null)
        {
            OnMove();
        }
    }
}
