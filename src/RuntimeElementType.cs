using System.Collections.Generic;

/// <summary>
/// The element of a card on the board and the element it is weak to, as set up by
/// RuntimeCard.SetupElement.
/// </summary>
public class RuntimeElementType
{
    /// <summary>
    /// Each element is weak to the one that overcomes it: water puts out fire, fire melts metal,
    /// metal cuts the tree, the tree breaks the earth, the earth dams the water.
    /// </summary>
    static readonly Dictionary<Element, Element> weaknesses = new Dictionary<Element, Element>
    {
        { Element.Fire, Element.Water },
        { Element.Metal, Element.Fire },
        { Element.Tree, Element.Metal },
        { Element.Earth, Element.Tree },
        { Element.Water, Element.Earth },
    };

    public Element CurrentElement;

    public Element WeaknessElement;

    public RuntimeElementType(Element element)
    {
        CurrentElement = element;
        WeaknessElement = weaknesses.TryGetValue(element, out Element weakness) ? weakness : Element.None;
    }
}
