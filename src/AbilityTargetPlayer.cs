/// <summary>First segment of an ability code: A targets the current opponent, S the invoker's own side.</summary>
public enum AbilityTargetPlayer
{
    A,
    S
}
