/// <summary>Third segment of an ability code: what the ability does.</summary>
public enum AbilityContent
{
    SD,
    AB,
    AG,
    AI,
    DD,
    DP,
    TD
}
