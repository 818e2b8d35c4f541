/*
 * Fills a spell card view from library card data: name, body text, and a mana cost taken from the
 * card's first PayResourceCost.
 */
using UnityEngine;

public class _SpellCardViewImage : _CardViewImage
{

    public override void PopulateWithLibraryInfo(CCGKit.Card card)
    {
        nameText.text = card.name;
        bodyText.text = card.GetStringProperty("Text");
        CCGKit.Cost manaCostConstraint = card.costs.Find(x => x is CCGKit.PayResourceCost);
        // A card with no PayResourceCost keeps its previous manaCost and cost text.
        if (manaCostConstraint != null)
        {
            CCGKit.PayResourceCost manaCostResource = (manaCostConstraint as CCGKit.PayResourceCost);
            manaCost = manaCostResource.value;
            costText.text = manaCost.ToString();
        }
    }

    /// <summary>
    /// Runtime cards leave this view unchanged.
    /// </summary>
    public override void PopulateWithInfo(CCGKit.RuntimeCard card)
    {

    }
}
