using UnityEngine;

/// <summary>
/// Gives a component one shared instance, found in the scene on first use and found again once
/// the cached one is destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }

    /// <summary>
    /// The first instance is kept across scene loads and gets false. A later duplicate destroys
    /// its own GameObject and gets true.
    /// </summary>
    protected bool DestroIfDuplicate(T obj)
    {
        if (instance == null || instance == obj)
        {
            instance = obj;
            DontDestroyOnLoad(obj.gameObject);
            return false;
        }

        Destroy(obj.gameObject);
        return true;
    }
}
