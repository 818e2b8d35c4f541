/*
 * UI-image version of the ability card view, showing a defense value on top of _CardViewImage.
 * PopulateWithInfo binds defenseText to the runtime card's "Life" stat, first unsubscribing the
 * stored handler from any earlier stat, and OnDestroy removes that handler again.
 * PopulateWithLibraryInfo derives the element from the first element keyword and cardClass from
 * the "Kind" property, then shows the first stat's value. Only when the GameObject is active does
 * it register the card with a DeckFilter 0.2 seconds later.
 */
using CCGKit;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class _AbilityCardViewImage : _CardViewImage
{
    public Stat defenseStat { get; protected set; }

    [SerializeField]
    protected Image defenseSprite;

    [SerializeField]
    protected TextMeshProUGUI defenseText;

    public Card actualCard;

    public CardClass cardClass;

    private Element element;

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// The handler is kept in a field because only that same delegate instance can later be removed
    /// with -=.
    /// </summary>
    System.Action<int, int> onDefenseStatChanged;

    public override void PopulateWithInfo(RuntimeCard card)
    {
        base.PopulateWithInfo(card);
        // Detaching from the previous stat before rebinding stops a repopulated view from being
        // written by its old stat.
        if (defenseStat != null) defenseStat.onValueChanged -= onDefenseStatChanged;
        defenseStat = card.namedStats["Life"];
        defenseText.text = defenseStat.effectiveValue.ToString();

        // The assignment inside += stores the new lambda and subscribes it in one step.
        defenseStat.onValueChanged += onDefenseStatChanged = (int oldValue, int newValue) =>
        {
            defenseText.text = defenseStat.effectiveValue.ToString();
        };
    }

    void OnDestroy()
    {
        // Stops the stat from calling into this view's text after the view is destroyed.
        if (defenseStat != null) defenseStat.onValueChanged -= onDefenseStatChanged;
    }

    public override void PopulateWithLibraryInfo(Card card)
    {
        actualCard = card;
        // The first element keyword wins; for example, [Tree, Metal] gives Tree. With no element
        // keyword, element stays as it was.
        foreach (RuntimeKeyword keyword in card.keywords)
        {
            if (keyword.valueId == (int)Keywords.Fire)
            {
                element = Element.Fire;
                break;
            }
            if (keyword.valueId == (int)Keywords.Water)
            {
                element = Element.Water;
                break;
            }
            if (keyword.valueId == (int)Keywords.Tree)
            {
                element = Element.Tree;
                break;
            }
            if (keyword.valueId == (int)Keywords.Earth)
            {
                element = Element.Earth;
                break;
            }

            if (keyword.valueId == (int)Keywords.Metal)
            {
                element = Element.Metal;
                break;
            }
        }
        string cardClassKeyword = card.GetStringProperty("Kind");
        // A string not listed here leaves cardClass as it was.
        switch (cardClassKeyword)
        {
            case "V1":
                cardClass = CardClass.V1;
                break;
            case "V2":
                cardClass = CardClass.V2;
                break;
            case "V3":
                cardClass = CardClass.V3;
                break;
            case "X1":
                cardClass = CardClass.X1;
                break;
            case "X2":
                cardClass = CardClass.X2;
                break;
            case "X3":
                cardClass = CardClass.X3;
                break;
            case "Z":
                cardClass = CardClass.Z;
                break;
        }
        base.PopulateWithLibraryInfo(card);
        defenseText.text = card.stats[0].effectiveValue.ToString();

        // Unity cannot start a coroutine on an inactive GameObject, so a card populated while
        // inactive is not registered with DeckFilter.
        if (gameObject.activeSelf == true)
        {
            StartCoroutine(WaitForInfo());
        }
    }

    private IEnumerator WaitForInfo()
    {
        yield return new WaitForSeconds(0.2f);
        DeckFilter deckFilter = FindObjectOfType<DeckFilter>();
        if (deckFilter != null)
        {
            deckFilter.AddCardToList(cardClass, element, gameObject, this);
        }
    }
}
