using System.Collections.Generic;

/// <summary>The online clothing catalogue: item groups, each with its items' asset links.</summary>
[System.Serializable]
public class ItemsCatalogue
{
    public List<ItemsCategory> data = new List<ItemsCategory>();
}
