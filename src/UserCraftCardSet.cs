using System;
using System.Collections.Generic;

/// <summary>One reply of the player's crafted cards: each copy with its own stats and UID.</summary>
[Serializable]
public class UserCraftCardSet
{
    public List<CraftCard> data = new List<CraftCard>();

    [Serializable]
    public class CraftCard
    {
        public int id;
        public string UID;
        public int attack;
        public int life;
    }
}
