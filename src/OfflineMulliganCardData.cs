/// <summary>Attack and life of one card of an offline mulligan.</summary>
[System.Serializable]
public class cardData
{
    public int attack;
    public int life;
}
