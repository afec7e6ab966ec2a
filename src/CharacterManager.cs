using UnityEngine;
using Soomla.Store;

/// <summary>
/// Builds the player character from the equipped stilt set and wires input, the fall handler and
/// the camera to it.
/// </summary>
public class CharacterManager : Singleton<CharacterManager> 
{
    [System.Serializable]
    public class ChacaterSet
    {
        public string Name;
        public GameObject Prefab;
    }

    public GameObject SpawnPoint;

    public ChacaterSet[] Sets;

    public void Spawn()
    {
        // Clears any previous character under the spawn point, and its tap handler, before a new
        // one is created.
        for (int a = 0; a < SpawnPoint.transform.childCount; a++)
        {
            Singleton<InputManager>.Instance.OnMove -= SpawnPoint.transform.GetChild(a).GetComponent<Character>().Move;
            Destroy(SpawnPoint.transform.GetChild(a).gameObject);
        }

        // EGRANG_ONE is the default set. It is granted whenever its balance is zero, so there is
        // always something to equip.
        if (StoreInventory.GetItemBalance(EGRANG_ONE.ID) == 0)
        {
            StoreInventory.GiveItem(EGRANG_ONE.ID, 1);
        }

        bool hasEquip = false;
        // Only the first equipped set, in Sets order, is spawned. Each Sets Name must match a
        // store item id.
        for (int a = 0; a < Sets.Length; a++)
        {
            if (StoreInventory.IsVirtualGoodEquipped(Sets[a].Name))
            {
                hasEquip = true;
                GameObject character = (GameObject)Instantiate(Sets[a].Prefab, SpawnPoint.transform.position, Quaternion.identity);
                character.transform.SetParent(SpawnPoint.transform);

                // Each spawn adds fresh handlers to OnMove and fallingCallback.
                Singleton<InputManager>.Instance.OnMove += character.GetComponent<Character>().Move;
                character.GetComponent<Character>().body.fallingCallback += Singleton<GameManager>.Instance.Fall;

                Singleton<GameManager>.Instance.PlayerCharacter = character.GetComponent<Character>();

                Singleton<SmoothCamera2D>.Instance.target = Singleton<GameManager>.Instance.PlayerCharacter.body.transform;
                break;
            }
        }

        // If no set is equipped, the default is equipped and the same search runs again. If
        // EGRANG_ONE.ID is missing from Sets, nothing spawns.
        if (hasEquip == false)
        {
            StoreInventory.EquipVirtualGood(EGRANG_ONE.ID);
            for (int a = 0; a < Sets.Length; a++)
            {
                if (StoreInventory.IsVirtualGoodEquipped(Sets[a].Name))
                {
                    hasEquip = true;
                    GameObject character = (GameObject)Instantiate(Sets[a].Prefab, SpawnPoint.transform.position, Quaternion.identity);
                    character.transform.SetParent(SpawnPoint.transform);

                    Singleton<InputManager>.Instance.OnMove += character.GetComponent<Character>().Move;
                    character.GetComponent<Character>().body.fallingCallback += Singleton<GameManager>.Instance.Fall;

                    Singleton<GameManager>.Instance.PlayerCharacter = character.GetComponent<Character>();

                    Singleton<SmoothCamera2D>.Instance.target = Singleton<GameManager>.Instance.PlayerCharacter.body.transform;
                    break;
                }
            }
        }
    }
}
