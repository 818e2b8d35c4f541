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
    /// <summary>The button's entry in the keyboard navigation, when it has one.</summary>
    public Navigatable navigatable;

    public void SetDeck(Deck deck)
    {
        this.deck = deck;
        nameText.text = deck.name;
    }

    public void OnButtonPressed()
    {
        DeckBuilderScene.Singleton.SelectDeck(this);
    }

    /// <summary>The delete button: in delete mode the deck is deleted.</summary>
    public void OnDeleteButtonPressed()
    {
        if (DeckBuilderSceneManager.singleton.isDeleteModeOn) DeckBuilderScene.Singleton.DeleteDeck(deck);
    }
}
