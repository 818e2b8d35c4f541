using CCGKit;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>One deck in the deck builder's deck list; pressing it opens the deck.</summary>
public class DeckButton : MonoBehaviour
{
    public Deck deck;
    public TextMeshProUGUI nameText;
    public Button triggerBtnObject;
    public GameObject deleteButtton;

    public void SetDeck(Deck deck)
    {
        this.deck = deck;
        nameText.text = deck.name;
    }

    public void OnButtonPressed()
    {
        DeckBuilderScene.Singleton.SelectDeck(this);
    }
}
