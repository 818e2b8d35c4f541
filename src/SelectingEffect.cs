/// <summary>How a selecting ability applies to the picked cards.</summary>
public enum SelectingEffect
{
}
