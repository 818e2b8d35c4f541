using System.Collections.Generic;

/// <summary>One group of the clothing catalogue.</summary>
[System.Serializable]
public class ItemsCategory
{
    public List<Item_wimMac> items = new List<Item_wimMac>();
}
