using CCGKit;
using TMPro;
using UnityEngine;

/// <summary>
/// A card shown in a hand: its picture, name, text and cost, from a match card or a library card.
/// </summary>
public class CardView : MonoBehaviour
{
    [SerializeField]
    protected SpriteRenderer pictureSprite;
    [SerializeField]
    protected SpriteRenderer backgroundSprite;
    public SpriteRenderer glowSprite;

    [SerializeField]
    protected TextMeshPro costText;
    [SerializeField]
    protected TextMeshPro nameText;
    [SerializeField]
    protected TextMeshPro bodyText;

    public RuntimeCard card { get; private set; }
    public Card libraryCard { get; private set; }
    public int manaCost { get; protected set; }

    protected virtual void Awake()
    {
    }

    public virtual void PopulateWithInfo(RuntimeCard card)
    {
        this.card = card;
        Show(GameManager.Instance.config.GetCard(card.cardId));
    }

    public virtual void PopulateWithLibraryInfo(Card card)
    {
        libraryCard = card;
        Show(card);
    }

    void Show(Card card)
    {
        if (nameText != null) nameText.text = CustomLocalization.Instance != null ? CustomLocalization.Instance.GetText(card.name) : card.name;
        if (bodyText != null) bodyText.text = card.GetStringProperty("Text");
        if (pictureSprite != null) pictureSprite.sprite = Resources.Load<Sprite>(card.GetStringProperty("Picture"));
        var cost = card.costs.Find(x => x is PayResourceCost) as PayResourceCost;
        if (cost != null)
        {
            manaCost = cost.value;
            if (costText != null) costText.text = manaCost.ToString();
        }
    }

    /// <summary>
    /// Whether the owner can play this card now: on its turn with enough mana, a spell when it is
    /// available, any other card when the board has room.
    /// </summary>
    public virtual bool CanBePlayed(DemoHumanPlayer owner)
    {
        if (card.cardType.name == "Spell" ? !owner.returnAvalibility(card) : !owner.ReturnZoneCount())
            return false;
        return owner.isActivePlayer && owner.manaStat.effectiveValue >= manaCost;
    }
}
