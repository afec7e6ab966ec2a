using UnityEngine;

public class ItemPreview : Singleton<ItemPreview> 
{
    [System.Serializable]
    public class Item
    {
        public string ItemId;
        public GameObject Preview;
    }

    public Item[] Items;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Turns on only the preview whose ItemId matches and turns off all the others. An unknown id
    /// hides every preview.
    /// </summary>
    public void Use(string itemId)
    {
        for (int a = 0; a < Items.Length; a++)
        {
            Items[a].Preview.SetActive(Items[a].ItemId == itemId);
        }
    }
}
