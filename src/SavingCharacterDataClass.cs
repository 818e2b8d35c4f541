/*
 * Wraps the item list in one serializable object; the list starts empty.
 */
using System;
using System.Collections.Generic;

/// <summary>The saved outfit, persistentDataPath/SavingCharacterDataClass.json.</summary>
[Serializable]
public class SavingCharacterDataClass
{
    public List<Item> myItemObj = new List<Item>();
}
