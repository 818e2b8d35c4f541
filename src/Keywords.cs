/// <summary>
/// The values of the "Subtypes" keyword by index (valueId), as the game configuration lists them.
/// </summary>
public enum Keywords
{
    Impetus,
    Provoke,
    Fire,
    Water,
    Tree,
    Earth,
    Metal,
    Shield,
    External
}
