/// <summary>Second segment of an ability code: the system the ability works through.</summary>
public enum AbilitySystem
{
    RS,
    RE,
    DS,
    AS,
    EX
}
