using CCGKit;
using TMPro;
using UnityEngine;

/// <summary>A deck's name and card count as a deck list row shows them.</summary>
public class DeckInfo : MonoBehaviour
{
    public Deck deck;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI cardsCountText;

    public void SetDeck(Deck deck)
    {
        this.deck = deck;
        UpdateDeckInfo();
    }

    public void UpdateDeckInfo()
    {
        if (nameText != null) nameText.text = deck.name;
        if (cardsCountText != null) cardsCountText.text = deck.GetNumCards() + "/" + deck.deckSize;
    }

    /// <summary>
    /// Selects this deck: its state is kept as the one to restore when changes are discarded, and
    /// the deck builder opens it when one is in the scene. In delete mode the deck is deleted.
    /// </summary>
    public void ClickOnSelectDeckButton(bool isNewDeck)
    {
        if (DeckBuilderSceneManager.singleton != null && DeckBuilderSceneManager.singleton.isDeleteModeOn)
        {
            DeckBuilderScene.Singleton.DeleteDeck(deck);
            return;
        }
        if (DeckBuilderSceneManager.singleton != null)
            DeckBuilderSceneManager.singleton.selectedDeck = new StoredDeck(deck);
        DeckButton button = GetComponent<DeckButton>();
        if (DeckBuilderScene.Singleton != null && button != null)
            DeckBuilderScene.Singleton.SelectDeck(button);
    }
}
