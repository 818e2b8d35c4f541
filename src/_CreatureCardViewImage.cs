/*
 * Extends the card view with attack and defense numbers. In a match it follows the runtime card's
 * Attack and Life stats through change handlers that it swaps on each populate and removes on
 * destroy. In the library it reads the card's element from its keywords and its class from the
 * Kind property, fills the base view, and after 0.2 seconds registers the view with DeckFilter.
 * Start sets the name font size for the current language.
 */
using CCGKit;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class _CreatureCardViewImage : _CardViewImage
{

  


    [SerializeField]
    protected TextMeshProUGUI attackText;
    [SerializeField]
    protected TextMeshProUGUI defenseText;

    /// <summary>
    /// This declaration hides the base actualCard. Both are set during library population, this one
    /// here and the base one in base.PopulateWithLibraryInfo.
    /// </summary>
    public Card actualCard;

    public Stat attackStat { get; protected set; }
    public Stat defenseStat { get; protected set; }

    public CardClass cardClass;
    private Element element;

   
    public TMP_FontAsset englishFont;
    public TMP_FontAsset japaneseFont;

    public bool IsButtonInteractable()
    {
        return _myButton.interactable;
    }
    public void SetGameObjectActive(bool active)
    {
        gameObject.SetActive(active);
    }
    protected override void Awake()
    {
        base.Awake();
    }

    void Start()
    {

        switch (CustomLocalization.Instance.currentLanguage)
        {
            // English switches to the English font. Japanese only changes the sizes and keeps the
            // prefab's font, and any other language keeps the prefab settings.
            case "en":
                nameText.font = englishFont;
                nameText.fontSize = 16;
                secondaryNameText.fontSize = 7.2f;
                break;
            case "ja":
                nameText.fontSize = 13.5f;
                secondaryNameText.fontSize = 6.2f;
                break;
            default:

                break;
        }
    }

    System.Action<int, int> onAttackStatChanged, onDefenseStatChanged;

    public override void PopulateWithInfo(RuntimeCard card)
    {
        base.PopulateWithInfo(card);

        // Removing the old handlers first means a view that is populated again never updates from
        // a stat it no longer shows.
        if (attackStat != null) attackStat.onValueChanged -= onAttackStatChanged;
        if (defenseStat != null) defenseStat.onValueChanged -= onDefenseStatChanged;
        attackStat = card.namedStats["Attack"];
        // The defense number shows the card's Life stat.
        defenseStat = card.namedStats["Life"];

         attackText.text = attackStat.effectiveValue.ToString();
         defenseText.text = defenseStat.effectiveValue.ToString();

        // The handlers are kept, so populating again or destroying the view removes them from
        // the Stats.
        attackStat.onValueChanged += onAttackStatChanged = (oldValue, newValue) =>
        {
            attackText.text = attackStat.effectiveValue.ToString();

        };

        defenseStat.onValueChanged += onDefenseStatChanged = (oldValue, newValue) =>
        {
            defenseText.text = defenseStat.effectiveValue.ToString();

        };
    }

    void OnDestroy()
    {
        if (attackStat != null) attackStat.onValueChanged -= onAttackStatChanged;
        if (defenseStat != null) defenseStat.onValueChanged -= onDefenseStatChanged;
    }

    public override void PopulateWithLibraryInfo(Card card)
    {
            actualCard = card;

                    // The first element keyword found decides the element. If the card has none,
                    // element keeps its earlier value, which is the enum default on a new view.
                    foreach (var runtimeKeyword in card.keywords) {
                        if (runtimeKeyword.valueId == (int)Keywords.Fire) {
                        element = Element.Fire;

                        break;
                       } else if (runtimeKeyword.valueId == (int)Keywords.Water) {
                        element = Element.Water;

                        break;
                    } else if (runtimeKeyword.valueId == (int)Keywords.Tree) {
                         element = Element.Tree;

                        break;
                    } else if (runtimeKeyword.valueId == (int)Keywords.Earth) {
                         element = Element.Earth;

                        break;
                    } else if (runtimeKeyword.valueId == (int)Keywords.Metal) {
                         element = Element.Metal;

                        break;
                    }
             }

       
        var kind = card.GetStringProperty("Kind");

        

        // A Kind value not listed here leaves cardClass unchanged.
        switch (kind)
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

        // Stats are read by position, with index 0 shown as attack and index 1 as defense.
        attackText.text = card.stats[0].effectiveValue.ToString();
        defenseText.text = card.stats[1].effectiveValue.ToString();

        // Unity cannot start a coroutine on an inactive GameObject, so an inactive view is not
        // registered with DeckFilter.
        if (gameObject.activeSelf == true)
        {

            StartCoroutine(WaitForInfo());
        }

    }

    IEnumerator WaitForInfo()
    {

        yield return new WaitForSeconds(0.2f);

         // The view is skipped silently when no DeckFilter singleton exists.
         DeckFilter deckFilter = DeckFilter.Singleton;
            if (deckFilter != null)
            {
                deckFilter.AddCardToList(cardClass, element, gameObject, this);
                
            }
    }
          
}
