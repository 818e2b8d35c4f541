/// <summary>The order in which a selecting ability picks cards.</summary>
public enum SelectingPriority
{
}
