/// <summary>The effect kind an ability asset is marked with.</summary>
public enum CardEffects
{
}
