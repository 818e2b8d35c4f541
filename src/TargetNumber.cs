/// <summary>How many targets an ability code picks.</summary>
public enum TargetNumber
{
    N,
    F,
    A,
    R
}
