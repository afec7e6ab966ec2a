/*
 * Runs one round: it spawns the player through CharacterManager, measures the farthest distance
 * the character has moved right of its spawn point, and on a fall saves that score and shows the
 * postgame popup. Move forwards a tap to the character and hides the main menu button; Replay
 * respawns and shows it again.
 */
using UnityEngine;

public class GameManager : Singleton<GameManager> 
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
            // Setting the character also records its spawn x, so distance is measured from there.
            characterStartPosition = playerCharacter.transform.position.x;
        }
    }
    private float distance;
    public float Distance
    {
        get
        {
            // Halves the raw distance and rounds it to two decimals, e.g. 7.257 becomes 3.6285,
            // then 362.85 rounds to 363, giving 3.63.
            return Mathf.Round(distance / 2 * 100f) / 100f;
        }
        set
        {
            if (distance >= 0)
            {
                distance = value;
            }

            // Listeners receive the raw, unhalved distance on every set, even when the value is
            // unchanged.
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
            // The raw offset is compared with the raw distance, so only a farther point updates it.
            if (playerCharacter.transform.position.x - characterStartPosition > distance)
            {
                Distance = playerCharacter.transform.position.x - characterStartPosition;
            }
        }
    }

    public void Fall()
    {
        // The score manager saves the halved, rounded Distance that the popup shows.
        bool hasBeenSaved = Singleton<ScoreManager>.Instance.Save(Distance);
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
        ResetGame();

        if (Singleton<ButtonMainMenu>.Instance.IsShowing == false)
        {
            Singleton<ButtonMainMenu>.Instance.Show();
        }
    }
}
