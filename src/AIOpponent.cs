/// <summary>An AI opponent the match can be played against.</summary>
[System.Serializable]
public class AIOpponent
{
    public string Name;
}
