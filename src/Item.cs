using System;
using UnityEngine;

/// <summary>
/// One wearable item: in the saved outfit (id, name, type and its download addresses) and, once its
/// asset is loaded, in the character's ItemDatabase with its prefab.
/// </summary>
[Serializable]
public class Item
{
    public int ItemID;
    public string ItemName;
    public string ItemDescription;
    public string ItemSlug;
    /// <summary>"Legs", "Chest", "Feet", "Hair", "Eyes", "Skin" or "Lip".</summary>
    public string ItemType;
    [NonSerialized] public GameObject ItemPrefab;
    public string ItemLinkAndroid;
    public string ItemLinkIOS;
    public string ItemIcon;

    public Item() { }

    public Item(int itemID, string itemName, string itemDescription, string itemSlug, string itemType, GameObject itemPrefab, string itemLinkAndroid, string itemLinkIOS, string itemIcon)
    {
        ItemID = itemID;
        ItemName = itemName;
        ItemDescription = itemDescription;
        ItemSlug = itemSlug;
        ItemType = itemType;
        ItemPrefab = itemPrefab;
        ItemLinkAndroid = itemLinkAndroid;
        ItemLinkIOS = itemLinkIOS;
        ItemIcon = itemIcon;
    }
}
