using System.Linq;
using CCGKit;
using TMPro;
using UnityEngine;

/// <summary>The deck section's counters: cards in the deck and cards of each element.</summary>
public class DeckSectionInfo : MonoBehaviour
{
    public TextMeshProUGUI cardsCountText;
    public TextMeshProUGUI fireCountText, waterCountText, treeCountText, earthCountText, metalCountText;

    /// <summary>After a card left the deck: the deck has unsaved changes and its free slots glow.</summary>
    public void RemoveCardFromDeck(Card card, Deck deck)
    {
        DeckBuilderScene scene = DeckBuilderScene.Singleton;
        if (scene == null) return;
        scene.showdiscardpopup = true;
        scene.changeLeftsideCardGlow();
    }

    public void UpdateCardsCount(Deck deck)
    {
        if (cardsCountText != null) cardsCountText.text = deck.GetNumCards() + "/" + deck.deckSize;
    }

    public void UpdateElementCount(Deck deck)
    {
        int Count(Element element) => deck.cards.Where(x => DeckBuilderScene.GetElement(GameManager.Instance.config.GetCard(x.id)) == element).Sum(x => x.amount);
        if (fireCountText != null) fireCountText.text = Count(Element.Fire).ToString();
        if (waterCountText != null) waterCountText.text = Count(Element.Water).ToString();
        if (treeCountText != null) treeCountText.text = Count(Element.Tree).ToString();
        if (earthCountText != null) earthCountText.text = Count(Element.Earth).ToString();
        if (metalCountText != null) metalCountText.text = Count(Element.Metal).ToString();
    }
}
