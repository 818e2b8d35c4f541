using PolyAndCode.UI;
using UnityEngine;

/// <summary>
/// One cell of the library grid: shows its model's card, which can be dragged into the deck unless
/// the model locks it, and marks it when the card is already in the deck.
/// </summary>
public class PlaceholderLibraryCardItem : MonoBehaviour, ICell
{
    public PlaceholderModel model;
    public int cellIndex;
    public DeckBuilderCard deckBuilderCard;
    public _CardViewImage cardView;
    public GameObject lockedObject;

    public void ConfigureCell(PlaceholderModel model, int cellIndex)
    {
        this.model = model;
        this.cellIndex = cellIndex;
        CCGKit.Card card = model.GetCard();
        deckBuilderCard.card = card;
        deckBuilderCard.isCardLocked = model.IsDeckBuilderCardLocked;
        cardView.PopulateWithLibraryInfo(card);
        cardView.Selected.enabled = model.IsSelectedActive;
        if (lockedObject != null) lockedObject.SetActive(model.IsDeckBuilderCardLocked);
    }
}
