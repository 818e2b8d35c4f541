using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registry of the card views shown in the deck builder with their class and element, so filters
/// can show or hide them.
/// </summary>
public class DeckFilter : MonoBehaviour
{
    public static DeckFilter Singleton;

    public class Entry
    {
        public CardClass cardClass;
        public Element element;
        public GameObject cardObject;
        public MonoBehaviour view;
    }

    public readonly List<Entry> cards = new List<Entry>();

    void Awake() => Singleton = this;

    /// <summary>Registers a card view once; registering the same object again updates it.</summary>
    public void AddCardToList(CardClass cardClass, Element element, GameObject cardObject, MonoBehaviour view)
    {
        cards.RemoveAll(x => x.cardObject == null || x.cardObject == cardObject);
        cards.Add(new Entry { cardClass = cardClass, element = element, cardObject = cardObject, view = view });
    }
}
