/// <summary>
/// A card's element, read from its element keyword (Subtypes values 2 to 6).
/// </summary>
public enum Element
{
    None,
    Fire,
    Water,
    Tree,
    Earth,
    Metal,
    Neutral
}
