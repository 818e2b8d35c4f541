using System.Collections.Generic;
using UnityEngine;

/// <summary>The items a character can wear, by name.</summary>
public class ItemDatabase : MonoBehaviour
{
    public List<Item> itemList = new List<Item>();
}
