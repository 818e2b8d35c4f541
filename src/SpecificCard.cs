/// <summary>The element a support card singles out, compared by name with a card's "Element" property.</summary>
public enum SpecificCard
{
    None,
    Fire,
    Water,
    Tree,
    Earth,
    Metal
}
