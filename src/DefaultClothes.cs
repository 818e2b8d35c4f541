using UnityEngine;

/// <summary>
/// Dresses the character: puts items from its ItemDatabase into the Equipment slot of their type
/// (Legs, Chest, Feet, Hair), puts the default items back, and turns it to the camera for its
/// picture.
/// </summary>
public class DefaultClothes : MonoBehaviour
{
    public Renderer myeyeball1;
    public Renderer myeyeball2;
    public GameObject MyHead;
    public MyScreenshotHandler screenshotHandler;

    private Quaternion rotationBeforeScreenshot;

    /// <summary>Wears the database item of that name; an unknown name throws.</summary>
    public void ChangeCostume(string itemName)
    {
        Item item = GetComponent<ItemDatabase>().itemList.Find(x => x.ItemName == itemName);
        GameObject worn = item.ItemPrefab != null ? Instantiate(item.ItemPrefab) : new GameObject();
        worn.name = itemName;
        Wear(item.ItemType, worn);
    }

    /// <summary>
    /// Puts the default item defaultName (from the database when it is there) into the slot of
    /// itemType. The naked body part's slug and the slot index are not needed for that.
    /// </summary>
    public void AddOrRemoveClothes(string slug, string itemType, string defaultName, int index)
    {
        Item item = GetComponent<ItemDatabase>()?.itemList.Find(x => x.ItemName == defaultName);
        GameObject worn = item?.ItemPrefab != null ? Instantiate(item.ItemPrefab) : new GameObject();
        worn.name = defaultName;
        Wear(itemType, worn);
    }

    /// <summary>Wears each clothing item of the saved outfit (JSON) that the database holds.</summary>
    public void ApplySavedProperties(string json)
    {
        SavingCharacterDataClass data = JsonUtility.FromJson<SavingCharacterDataClass>(json);
        ItemDatabase database = GetComponent<ItemDatabase>();
        foreach (Item saved in data.myItemObj)
        {
            System.Func<GameObject> slot = Slot(saved.ItemType);
            if (slot == null || !database.itemList.Exists(x => x.ItemName == saved.ItemName)) continue;
            GameObject worn = slot();
            if (worn == null || worn.name != saved.ItemName) ChangeCostume(saved.ItemName);
        }
    }

    /// <summary>Turns the character to face the camera for its picture.</summary>
    public void setcharactertoscreenshot()
    {
        rotationBeforeScreenshot = transform.localRotation;
        transform.localRotation = Quaternion.identity;
    }

    /// <summary>Turns the character back after the picture.</summary>
    public void Reset()
    {
        transform.localRotation = rotationBeforeScreenshot;
    }

    System.Func<GameObject> Slot(string itemType)
    {
        Equipment e = GetComponent<Equipment>();
        return itemType switch
        {
            "Legs" => () => e.wornLegs,
            "Chest" => () => e.wornChest,
            "Feet" => () => e.wornBoots,
            "Hair" => () => e.wornHair,
            _ => null
        };
    }

    void Wear(string itemType, GameObject worn)
    {
        Equipment e = GetComponent<Equipment>();
        GameObject old = Slot(itemType)?.Invoke();
        if (old != null) Destroy(old);
        worn.transform.SetParent(transform, false);
        switch (itemType)
        {
            case "Legs": e.wornLegs = worn; break;
            case "Chest": e.wornChest = worn; break;
            case "Feet": e.wornBoots = worn; break;
            case "Hair": e.wornHair = worn; break;
        }
    }
}
