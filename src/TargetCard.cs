/// <summary>Whether a support card acts on one card or on all of them.</summary>
public enum TargetCard
{
    OneCard,
    AllCard
}
