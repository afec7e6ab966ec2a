using UnityEngine;

/// <summary>
/// Tracks how far right the character has moved since it spawned, and ends the run when it falls.
/// </summary>
public class GameManager : MonoBehaviour 
{
    public delegate void DistanceChangeCallback(float distance);
    public DistanceChangeCallback OnDistanceChange;

    private float characterStartPosition;
    private Character playerCharacter;
    public Character PlayerCharacter
    {
        get
        {
            return playerCharacter;
        }
        set
        {
            playerCharacter = value;
            // Setting the character also resets the start x, so distance is always measured from
            // the spawn position.
            characterStartPosition = playerCharacter.transform.position.x;
        }
    }
    private float distance;
    public float Distance
    {
        get
        {
            // The raw value is halved and rounded to two decimals. For example, a raw 7.256
            // becomes 3.63.
            return Mathf.Round(distance / 2 * 100f) / 100f;
        }
        set
        {
            if (distance >= 0)
            {
                distance = value;
            }

            // Listeners receive the raw value, not the halved and rounded one.
            if (OnDistanceChange != null)
            {
                OnDistanceChange(distance);
            }
        }
    }
	// Use this for initialization
	void Start ()
    {
        ResetGame();
	    
	}

    public void ResetGame()
    {
        Distance = 0f;
        Singleton<CharacterManager>.Instance.Spawn();
    }

    // Update is called once per frame
	void Update ()
    {
        if (PlayerCharacter)
        {
            // This compares the raw offset with the halved Distance. For example, an offset of 3
            // against a stored 4 gives a Distance of 2, which is smaller, so it updates.
            if (playerCharacter.transform.position.x - characterStartPosition > Distance)
            {
                Distance = playerCharacter.transform.position.x - characterStartPosition;
            }
        }
    }

    public void Fall()
    {
        // The score manager saves the raw distance. The popup shows the halved, rounded Distance.
        bool hasBeenSaved = Singleton<ScoreManager>.Instance.Save(distance);
        Singleton<PostgamePopup>.Instance.Show(Distance, hasBeenSaved);
    }

    public void Move()
    {
        if (PlayerCharacter != null)
        {
            PlayerCharacter.Move();
        }

        if (Singleton<ButtonMainMenu>.Instance.IsShowing)
        {
            Singleton<ButtonMainMenu>.Instance.Hide();
        }
    }

    public void Replay()
    {
        // Respawning resets the distance first, then rebuilds the character.
        ResetGame();

        if (Singleton<ButtonMainMenu>.Instance.IsShowing == false)
        {
            Singleton<ButtonMainMenu>.Instance.Show();
        }
    }
}
