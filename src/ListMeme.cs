using UnityEngine;

public class ListMeme : MonoBehaviour 
{

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
    void Update()
    {
	
    }

    /// <summary>
    /// Shows exactly one child, the one at the given index. An index outside the child range hides
    /// every child.
    /// </summary>
    public void Show(int index)
    {
        for (int a = 0; a < transform.childCount; a++)
        {
            if (a == index)
            {
                transform.GetChild(a).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(a).gameObject.SetActive(false);
            }
        }
    }
}
