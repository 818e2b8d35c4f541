/// <summary>First segment of an ability code: A targets the current opponent.</summary>
public enum AbilityTargetPlayer
{
    A
}
