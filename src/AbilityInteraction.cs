/// <summary>The message that gives the players their interaction back after an ability.</summary>
[System.Serializable]
public class AbilityInteraction
{
    public bool Interaction;
}
