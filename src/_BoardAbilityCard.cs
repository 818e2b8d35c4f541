/*
 * Sets up an ability card on the board and fires its ability. PopulateWithInfo reads the card
 * definition, attaches the CreatureAbilities entry whose CardName matches the card's AbilityName,
 * and fills in name, mana, life and art. It then reads the subtype flags, shows the played-card
 * popup and may fire the ability at once. The ability can fire again at turn start or turn end,
 * depending on its timing value. Every firing runs GetCardsFromOwner, which collects the creature
 * cards on both sides and passes them to the ability after a delay. OnDestroy moves the card to
 * its owner's graveyard and removes the life listener that PopulateWithInfo added.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using CCGKit;
using System.Linq;
public class _BoardAbilityCard : BoardCreature
    {
        /// <summary>
        /// Does not call base.Awake, so this override only looks up the GameUI. When gameUI is
        /// null, the popup step in PopulateWithInfo is skipped.
        /// </summary>
        protected override void Awake()
        {
            gameUI = FindObjectOfType<GameUI> ();
        }

        public override void PopulateWithInfo (CCGKit.RuntimeCard card)
        {
            this.card = card;

            var config = GameManager.Instance.config;
            var _card = config.GetCard (this.card.cardId);

            // A missing or empty AbilityName leaves creatureAbilities unchanged. Every later
            // trigger checks it for null before using it.
            if (_card.GetStringProperty ("AbilityName") != null)
            {
                string abilityname = _card.GetStringProperty ("AbilityName");
                if (abilityname != "")
                {
                    // The first entry whose CardName equals the ability name wins. If no entry
                    // matches, creatureAbilities keeps its earlier value.
                    foreach (CreatureAbilities c in allCreatureAbilities.allAcreaturesabilities)
                    {
                        if (c.CardName == abilityname)
                        {
                            creatureAbilities = c;
                            break;
                        }
                    }
                }
            }
            nameText.text = CustomLocalization.Instance.GetText (_card.name);

            // Cast with "as", so a card without a PayResourceCost makes cost null and the mana
            // text is left as it is.
            var cost = _card.costs.Find (x => x is PayResourceCost) as PayResourceCost;

            // if I am summoning an ability card from deck, I can still oobtain value by costs
            
            if (cost != null)
                manaText.text = cost.value.ToString();

            // The same Stat instance is kept in healthStat so that OnDestroy can unsubscribe from
            // it.
            healthStat = card.namedStats ["Life"];

            healthText.text = healthStat.effectiveValue.ToString ();
            // The picture comes from the card's Border property. For example, a Border value of
            // Foo loads Images/Cards/Ability/Sprites/Foo.
            pictureSprite.sprite = Resources.Load<Sprite> (string.Format("Images/Cards/Ability/Sprites/{0}", _card.GetStringProperty ("Border")));
            backgroundSprite.sprite = Resources.Load<Sprite> (string.Format ("Images/Cards/Ability/Backgrounds/{0}", _card.GetStringProperty ("Background")));

            // The delegate is stored in a field so that the handler removed in OnDestroy is the
            // same one added here.
            onHealthStatChangedDelegate = (oldValue, newValue) =>
            {
                UpdateStatText (healthText, healthStat);
 
            };

            healthStat.onValueChanged += onHealthStatChangedDelegate;

            // These ids are positions in the Subtypes keyword's value list, and they are compared
            // with each keyword's valueId. FindIndex returns -1 for a name that is not in the
            // list.
            var subtypesKeyword = config.keywords.Find (x => x.name == "Subtypes");
            var impetusId = subtypesKeyword.values.FindIndex (x => x.value == "Impetus");
            var provokeId = subtypesKeyword.values.FindIndex (x => x.value == "Provoke");

            var shieldid= subtypesKeyword.values.FindIndex (x => x.value == "Shield");
            var externalid = subtypesKeyword.values.FindIndex (x => x.value == "External");

            foreach (var runtimeKeyword in _card.keywords) {
                if (runtimeKeyword.keywordId == subtypesKeyword.id) {
                    if (runtimeKeyword.valueId == impetusId) {
                        hasImpetus = true;
                    } else if (runtimeKeyword.valueId == provokeId) {
                        hasProvoke = true;
                    }if (runtimeKeyword.valueId == shieldid)
                    {
                        this.hasshield = true;
                    }if (runtimeKeyword.valueId == externalid)
                    {
                        this.hasexternal = true;
                    }
                }
            }

            if (hasProvoke) {
                shieldSprite.gameObject.SetActive (true);
            }

            // Highlighting starts off. It is turned back on only for an Impetus card that the
            // local player owns, which is the case when ownerPlayer is non-null.
            SetHighlightingEnabled (false);

            if (hasImpetus && ownerPlayer != null) {
                StopSleepingParticles ();
                SetHighlightingEnabled (true);

                isPlayable = true;
            }

            if (gameUI != null) {
                // A null ownerPlayer marks the card as the opponent's. That choice selects both
                // the popup prefab and the _cardOwner value that OnDestroy later uses.
                if (ownerPlayer == null) {
                    _cardOwner = CardOwner.Opponent;
                    gameUI.SetCardInfoPopup (_card.name, _card.GetStringProperty ("Text"), gameUI.enemyPlayedCardInfoPopupPrefab, false, 6.0f, false);
                }
                else {
                    _cardOwner = CardOwner.Player;
                    gameUI.SetCardInfoPopup (_card.name, _card.GetStringProperty ("Text"), gameUI.playerPlayedCardInfoPopupPrefab,false, 6.0f, false);
                }
            }

            int ownernetId = ItemsGenerator.instance.returnCurrentPlayer().netId;
            // Runs last, so the ability and all the flags are set before a SupportCard ability
            // fires on play.
            StartAbility();
           
        }

        /// <summary>
        /// abilityinuse is raised before the coroutine starts and lowered once the ability has run.
        /// </summary>
        void StartAbility()
        {
            if (creatureAbilities != null && creatureAbilities.timeToUseAbilties == TimeToUseAbilties.SupportCard)
            {
                VfxHandlerScript.Instance.abilityinuse = true;
                StartCoroutine(GetCardsFromOwner());
            }
        }
        /// <summary>
        /// The end-of-turn trigger fires on every end turn. The destroy trigger fires only when
        /// Life reads 1 at this point. That check comes before the UpdateAbilityCardLife call with
        /// -1 below.
        /// </summary>
        public override void OnEndTurn()
        {

            if (creatureAbilities != null)
            {
                if (creatureAbilities.timeToUseAbilties == TimeToUseAbilties.EndOfTurnOfSupport)
                {
                    VfxHandlerScript.Instance.abilityinuse = true;
                    StartCoroutine(GetCardsFromOwner());
                }
                if (creatureAbilities.timeToUseAbilties == TimeToUseAbilties.OnCurrentCardDestroy)
                {
                    if (card.namedStats["Life"].effectiveValue == 1)
                    {
                        VfxHandlerScript.Instance.abilityinuse = true;
                        StartCoroutine(GetCardsFromOwner());
                    }
                }
                creatureAbilities.UpdateAbilityCardLife(-1, this.card, null);
            }
        }

        public override void OnStartDrawCard()
        {
        }

        protected override void OnDestroy() {

            // The graveyard is zones[3] of the player's info or the opponent's info. The player
            // side is chosen if either ownerPlayer or _cardOwner says so, but the graveyard count
            // below uses only _cardOwner.
            if ((ownerPlayer != null) || (_cardOwner == CardOwner.Player)) {
                FindObjectOfType<DemoHumanPlayer>().playerInfo.zones[3].AddCardGraveyardList(card);
            }
            else {
                FindObjectOfType<DemoHumanPlayer>().opponentInfo.zones[3].AddCardGraveyardList(card);
            }
           
            ItemsGenerator.instance.cards.Remove(this);

            // Without this line the Stat would keep calling UpdateStatText on a destroyed card.
            healthStat.onValueChanged -= onHealthStatChangedDelegate;

            if(_cardOwner == CardOwner.Player)
                FindObjectOfType<DemoHumanPlayer>().playerInfo.gravyardCount += 1 ;
            else
                FindObjectOfType<DemoHumanPlayer>().opponentInfo.gravyardCount += 1;
        }

        /// <summary>
        /// A SupportCard ability fires at the start of each turn, and StartAbility also fires it
        /// once on play.
        /// </summary>
        public override void OnStartTurn()
        {
            if (creatureAbilities != null && creatureAbilities.timeToUseAbilties == TimeToUseAbilties.SupportCard)
            {
                VfxHandlerScript.Instance.abilityinuse = true;
                StartCoroutine(GetCardsFromOwner());
            } 
        }
        /// <summary>
        /// nbcards is passed through to CheckCards. Every caller shown here leaves it at 0.
        /// </summary>
        IEnumerator GetCardsFromOwner(int nbcards = 0)
        {

            FindObjectOfType<DemoHumanPlayer>().waitfor(4f);
            List<BoardCreature> playerCards = new List<BoardCreature>();
            List<BoardCreature> opponetcards = new List<BoardCreature>();
            // The lists are always seen from the card owner's side. For an opponent's card, the
            // human's board goes into opponetcards and the opponent's board goes into playerCards.
            if (ownerPlayer != null)
            {
                for (int i = 0; i < ownerPlayer.playerBoardCards.Count;i++)
                {
                    // Null slots and non-creature cards, such as other ability cards, are left
                    // out.
                    if (ownerPlayer.playerBoardCards[i] != null && ownerPlayer.playerBoardCards[i].card.cardType.name == "Creature")
                        playerCards.Add(ownerPlayer.playerBoardCards[i]);
                }
                for(int i = 0; i < ownerPlayer.opponentBoardCards.Count; i++)
                {
                    if (ownerPlayer.opponentBoardCards[i] != null && ownerPlayer.opponentBoardCards[i].card.cardType.name == "Creature")
                        opponetcards.Add(ownerPlayer.opponentBoardCards[i]);
                }
            }
            else
            {
                var demohumanplayer = FindObjectOfType<DemoHumanPlayer>();

                for (int i = 0; i < demohumanplayer.playerBoardCards.Count; i++)
                {
                    if (demohumanplayer.playerBoardCards[i] != null && demohumanplayer.playerBoardCards[i].card.cardType.name == "Creature")
                        opponetcards.Add(demohumanplayer.playerBoardCards[i]);
                }
                for (int i = 0; i < demohumanplayer.opponentBoardCards.Count; i++)
                {
                    if (demohumanplayer.opponentBoardCards[i] != null && demohumanplayer.opponentBoardCards[i].card.cardType.name == "Creature")
                        playerCards.Add(demohumanplayer.opponentBoardCards[i]);
                }
            }
            
            // Waits creatureAbilities.time seconds after the lists are built, so the hook sees the
            // board as it was when the ability fired.
            yield return new WaitForSeconds(creatureAbilities.time);
            RunHook(() => creatureAbilities.CheckCards(this, opponetcards, playerCards, nbcards));
            // Lowered only after the hook has run, matching the flag raised by each caller.
            VfxHandlerScript.Instance.abilityinuse = false;
        }

     
    }
