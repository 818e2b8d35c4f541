/*
 * Builds the visible face of a card. PopulateWithInfo fills it from an in-game RuntimeCard, and
 * PopulateWithLibraryInfo fills it from a library Card while decks are browsed. Both paths
 * localize the name, bottom and body text, break the secondary name into lines, show the mana
 * cost, and finally start ChangeTextSize to shrink long names. The library path caches localized
 * strings in three per-view dictionaries and picks its sprites by card type id. CanBePlayed relies
 * on the card and manaCost set by PopulateWithInfo to decide whether the owner may play the card
 * now.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CCGKit;
public class _CardViewImage : MonoBehaviour
    {
        public Button _myButton;
        /// <summary>
        /// Set only by PopulateWithLibraryInfo. The in-game path stores a RuntimeCard in card
        /// instead.
        /// </summary>
        public Card actualCard;
        [SerializeField]
        public Image backgroundSprite;
        [SerializeField]
        private Image pictureSprite;
        [SerializeField]
        public Image BottomBorderSprite;
        public Image iconBorderSpriteMana;
        public Image iconBorderSpriteAttack;
        public Image iconBorderSpriteHealth;
        public Image iconSpriteMana;
        public Image iconSpriteAttack;
        public Image iconSpriteHealth;
        public Image genesisCardSignImage;


        [SerializeField]
        public TextMeshProUGUI costText;
        [SerializeField]
        public TextMeshProUGUI nameText;
        [SerializeField]
        public TextMeshProUGUI secondaryNameText;
        [SerializeField]
        public TextMeshProUGUI bottomText;
        [SerializeField]
        public TextMeshProUGUI bodyText;

        [SerializeField]
        public Image Selected;
		
		protected GameObject previewCard;
		
		[HideInInspector]
        public bool isPreview = false;

   
        /// <summary>
        /// Each cache maps a raw property string to its localized text. These dictionaries are
        /// private and only ever added to, so a view keeps the first translation it looked up for
        /// each key.
        /// </summary>
        Dictionary<string, string> _dictJapanFamily = new Dictionary<string, string>();
        Dictionary<string, string> _dictJapanBottomText = new Dictionary<string, string>();
        Dictionary<string, string> _dictJapanText = new Dictionary<string, string>();

        public RuntimeCard card { get; private set; }
        /// <summary>
        /// Set only when a PayResourceCost is found. Otherwise it keeps its earlier value, which is
        /// 0 on a new view, and CanBePlayed then compares mana against that.
        /// </summary>
        public int manaCost { get; protected set; }

        protected virtual void Awake () {
      
        }

        public virtual void PopulateWithInfo (RuntimeCard card)
        {
            this.card = card ;

            var config = GameManager.Instance.config;

            // Retrieve card from hand zone and treat it as proper CardType,
            // that contains images needed to build the card view
            var cardType = card.cardType;
            // In-game art comes from the runtime card type's Picture and Background properties.
            // The library path uses the Card's own sprites instead.
            pictureSprite.sprite = Resources.Load<Sprite> (cardType.GetStringProperty ("Picture"));
            backgroundSprite.sprite = Resources.Load<Sprite> (cardType.GetStringProperty ("Background"));

            var _card = config.GetCard (card.cardId);

            nameText.text = CustomLocalization.Instance.GetText(_card.GetStringProperty("Family"));

            bottomText.text = CustomLocalization.Instance.GetText(_card.GetStringProperty("BottomText"));

            bodyText.text = CustomLocalization.Instance.GetText(_card.GetStringProperty("Text"));

            if (!string.IsNullOrEmpty(_card.GetStringProperty("SecondaryName")))
            {
                // Each space becomes a line break before localization. For example, "Red King"
                // turns into "Red\nKing", and that multi-line string is the lookup key.
                string[] values = _card.GetStringProperty("SecondaryName").Split(" ");
                string secondaryname = values[0];

                for(int i=1;i<values.Length;i++)
                    secondaryname += "\n" + values[i];
                secondaryNameText.text = CustomLocalization.Instance.GetText(secondaryname);

                secondaryNameText.gameObject.SetActive(true);
            }
            else
                secondaryNameText.gameObject.SetActive(false);



            // When cards are dragged and dropped from a library the cost is set. When creature is placed by the server after
            // player plays it, the cost is not set. That is the reason for the check below.
            var cost = _card.costs.Find (x => x is PayResourceCost);
            if (cost != null) {
                var costResource = cost as PayResourceCost;
                manaCost = costResource.value;
                costText.text = manaCost.ToString ();
            }
            var material = _card.GetStringProperty("Material");
            // Without a Material property, the picture keeps the material it already had.
            if (!string.IsNullOrEmpty(material))
            {

                pictureSprite.material = Resources.Load<Material>($"Materials/{material}");
            }
            // Started last, after all texts are set, so the delayed size check measures the new
            // name.
            StartCoroutine(ChangeTextSize());
        }

        /// <summary>
        /// The 0.1 second wait lets the layout size the name rect first. A width over 119 sets the
        /// font to 12, and nothing here raises it again.
        /// </summary>
        IEnumerator ChangeTextSize()
        {
            yield return new WaitForSeconds(0.1f);

          
            if ( nameText.transform.GetComponent<RectTransform>().sizeDelta.x > 119f)
                nameText.fontSize = 12;
        }

        /// <summary>
        /// A miss calls CustomLocalization once and stores the result. Later calls with the same
        /// key on this view return the stored text without asking again.
        /// </summary>
        string GetJapanText(IDictionary<string, string> cache, string key)
        {
            if (cache.TryGetValue(key, out var cachedValue))
            {
                return cachedValue;
            }
            else
            {
                string value = CustomLocalization.Instance.GetText(key);

                cache.Add(key, value);
                return value;
            }
        }

        public virtual void PopulateWithLibraryInfo (Card card) {
            actualCard = card;
            var family = card.GetStringProperty("Family");
            var bottomtext = card.GetStringProperty("BottomText");
            var text = card.GetStringProperty("Text");
      


            nameText.text = GetJapanText(_dictJapanFamily,family);
            bottomText.text = GetJapanText(_dictJapanBottomText,bottomtext);
            bodyText.text = GetJapanText(_dictJapanText, text);
            // This does the same line splitting as the in-game path, and it is not cached.
            if (!string.IsNullOrEmpty(card.GetStringProperty("SecondaryName")))
            {
                string[] values = card.GetStringProperty("SecondaryName").Split(" ");
                string secondaryname = values[0];

                for (int i = 1; i < values.Length; i++)
                    secondaryname += "\n" + values[i];
                secondaryNameText.text = CustomLocalization.Instance.GetText(secondaryname);
                secondaryNameText.gameObject.SetActive(true);
            }
            else
                secondaryNameText.gameObject.SetActive(false);


            // When cards are dragged and dropped from a library the cost is set. When creature is placed by the server after
            // player plays it, the cost is not set. That is the reason for the check below.
            var cost = card.costs.Find(x => x is PayResourceCost);
            if (cost != null)
            {
                var costResource = cost as PayResourceCost;
                manaCost = costResource.value;
                costText.text = manaCost.ToString();
            }
            // Type 0 gets the full face with borders and icons, type 1 only the picture, and type
            // 2 the picture, background and bottom border. Any other id leaves the sprites as they
            // were.
            switch (card.cardTypeId) {
                case 0:
                    pictureSprite.sprite = card.SpritePicture;
                    var serieName = card.GetStringProperty("SerieName");
                    
                    if (serieName == "Ultraman-Genesis" || serieName == "Astroboy-Genesis")
                    {
                       // string.Replace returns a new string that is discarded here, so serieName still
                       // contains "Genesis" at the check below.
                       serieName.Replace("-Genesis","");
                        backgroundSprite.sprite = card.SpriteBackground;
                      
                    }
                    else
                    {
                        backgroundSprite.sprite = card.SpriteBackground;
                    }

                    BottomBorderSprite.sprite = card.SpriteBottomBorder;
                    // All three icon borders share one sprite, and they are shown only when the
                    // IconBorder property is non-empty.
                    if (!string.IsNullOrEmpty(card.GetStringProperty("IconBorder")))
                    {
                      var iconBorder = card.SpriteIconBorder;
                        iconBorderSpriteMana.sprite = iconBorder;
                        iconBorderSpriteAttack.sprite = iconBorder;
                        iconBorderSpriteHealth.sprite = iconBorder;
                        iconBorderSpriteMana.gameObject.SetActive(true);
                        iconBorderSpriteAttack.gameObject.SetActive(true);
                        iconBorderSpriteHealth.gameObject.SetActive(true);
                    }
                    else
                    {
                        iconBorderSpriteMana.gameObject.SetActive(false);
                        iconBorderSpriteAttack.gameObject.SetActive(false);
                        iconBorderSpriteHealth.gameObject.SetActive(false);
                    }
                    // Both branches set the same icon sprites. The only difference is whether the
                    // Genesis sign is shown.
                    if (serieName.Contains("Genesis"))
                    {
                        iconSpriteMana.sprite = card.SpriteMana;
                        iconSpriteAttack.sprite = card.SpriteAttack;
                        iconSpriteHealth.sprite = card.SpriteHealth;
                        genesisCardSignImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        iconSpriteMana.sprite = card.SpriteMana;
                        iconSpriteAttack.sprite = card.SpriteAttack;
                        iconSpriteHealth.sprite = card.SpriteHealth;
                        genesisCardSignImage.gameObject.SetActive(false);
                    }
                  
                    break;
                case 1:
                    pictureSprite.sprite = card.SpritePicture;

                    break;

                case 2:
                    pictureSprite.sprite = card.SpritePicture;
                    backgroundSprite.sprite = card.SpriteBackground;
                    BottomBorderSprite.sprite = card.SpriteBottomBorder;
                    break;
            }
            StartCoroutine(ChangeTextSize());
        }

        /// <summary>
        /// Closes any open card preview first, even when the answer is false. It needs card from
        /// PopulateWithInfo. Example: with 3 mana and a manaCost of 3, an active owner can play the
        /// card, while a manaCost of 4 fails.
        /// </summary>
        public virtual bool CanBePlayed (DemoHumanPlayer owner) {
            owner.DestroyCardPreview();
            // Spell cards have specific rules for determining whether or not they can be played.
            if (card.cardType.name == "Spell") {

                // Spells skip the zone check and depend on returnAvalibility instead.
                if(owner.returnAvalibility(this.card) == true) 
                {
                    if (owner.isActivePlayer && (owner.manaStat.effectiveValue >= manaCost))
                    {
                        return true;
                    }
                    else
                        return false;

                }
                else
                    return false;

                }

            // Non-spell cards are refused whenever ReturnZoneCount returns false, whatever the
            // mana.
            if (!owner.ReturnZoneCount())
            {
                return false;
            }

            if (owner.isActivePlayer && (owner.manaStat.effectiveValue >= manaCost)) {
                return true;
            }

            return false;
        }
    }
