/*
 * Builds the mulligan panel shown before a match for the local player and the opponent, then
 * applies the chosen card replacements to each player's zone. Other code registers each player's
 * zone through GetZone and each spawned card through GetCard. Once the toss splash object goes
 * inactive, Update starts EnableCard once; it instantiates the first five zone cards of every
 * registered player into slot parents and queues the opponent's card ids as a mulligan event.
 * OkButton sends the local player's selected ids to DemoHumanPlayer.ChangeCard. SwitchCard swaps
 * each selected card with a random card from index 6 onward in its zone, then RpcClosePanel hides
 * the panel and shows the battlefield. instanceCard is a separate offline path that builds the
 * same panels from a list of card ids and per-card stats.
 */
using CCGKit;
using Fusion;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
public class MuliganController : MonoBehaviour
{
    /// <summary>
    /// One slot transform per card position: card j is parented under element j. EnableCard
    /// therefore needs at least five entries, and instanceCard stops placing cards once j reaches
    /// this count.
    /// </summary>
    public List<GameObject> playerMulliganCardParent;
    /// <summary>
    /// Indexed by the same position j as the player slots; instanceCard bounds j only by the player
    /// list, so this list must be at least as long.
    /// </summary>
    public List<GameObject> opponentMulliganCardParent;

    /// <summary>
    /// Filled through GetCard with user "player"; OkButton and SwitchCard read each entry's
    /// IsClicked flag to decide which cards are replaced.
    /// </summary>
    public List<MuliganCard> PlayermuliganCards;
    /// <summary>
    /// Filled through GetCard with any user value other than "player"; SwitchCard swaps the clicked
    /// entries inside the opponent's zone.
    /// </summary>
    public List<MuliganCard> OpponentmuliganCards;

    public List<CCGKit.DeckEntry> deckEntries;
    List<Card> cardlist = new List<Card>();
    /// <summary>
    /// Splash shown on enable; EnableCard starts only after this object has become inactive in the
    /// hierarchy.
    /// </summary>
    public GameObject TossObject;
    /// <summary>
    /// Set before EnableCard starts, so Update, which runs every frame, launches the coroutine at
    /// most once per component instance.
    /// </summary>
    bool IsGettingCards;
    /// <summary>
    /// Local player; its playernetId decides which registered MuliganPlayer fills the clickable
    /// player side and which fill the opponent side.
    /// </summary>
    public DemoHumanPlayer thisPlayer;

    /// <summary>
    /// One entry per GetZone call, in call order; nothing here removes entries, so repeated calls
    /// for the same player add duplicates that are each drawn and processed.
    /// </summary>
    public List<MuliganPlayer> muliganPlayers;
    MuliganPlayer muligan = new MuliganPlayer();
    public GameObject CardPrefab;

    public TextMeshProUGUI muliganInfoText;
    public Sprite BGSpellCard;
    public Sprite SpellCardIcon;

    bool maligan;
    bool test;

    /// <summary>
    /// Looks the splash up by name only when no reference is assigned, then shows it; if no object
    /// of that name exists, Find returns null and SetActive throws.
    /// </summary>
    void OnEnable()
    {
        if (TossObject == null)
        {
            TossObject = GameObject.Find("SplachToss");
        }
        TossObject.SetActive(true);
    }
    public void GetPlayer(DemoHumanPlayer demoHumanPlayer)
    {
        thisPlayer = demoHumanPlayer;
    }
    /// <summary>
    /// Registers a zone for the mulligan; its cards list is read by position, so the first entries
    /// are the offered cards and entries from index 6 on form the replacement pool.
    /// </summary>
    public void GetZone(int playerId, RuntimeZone zone, GameConfiguration config)
    {

        MuliganPlayer muliganPlayer = new MuliganPlayer();
        muliganPlayer.playerId = playerId;
        muliganPlayer.config = config;
        muliganPlayer.zone = zone;
        muliganPlayers.Add(muliganPlayer);
    }

    /// <summary>
    /// Copies display data onto the MuliganCard of an already instantiated object. j is stored as
    /// the card's slot position, and active shows or hides its Button; opponent cards are always
    /// spawned with false.
    /// </summary>
    void CmdspawnObj(GameObject obj, string cardname, string health, string attack, string _cardKind, Sprite creatureSprite, Sprite background, Element element, int CardId, int playerid, string cost, int j, bool active = true)
    {
        MuliganCard muliganCard = obj.GetComponent<MuliganCard>();
        muliganCard.cardname = cardname;
        muliganCard.hetalth = health;
        muliganCard.attack = attack;
        muliganCard._cardKind = _cardKind;
        muliganCard.creatureSprite.sprite = creatureSprite;
        muliganCard.creatureBackground.sprite = background;
        muliganCard.element = element;
        muliganCard.CardId = CardId;
        muliganCard.playerid = playerid;
        muliganCard.cost = cost;
        muliganCard.position = j;
        muliganCard.Button.SetActive(active);
    }
    private void Update()
    {
        // When several DemoHumanPlayer objects exist, the loop leaves the last one returned as
        // thisPlayer; once it is set, the search is skipped.
        if (FindObjectOfType<DemoHumanPlayer>() != null && thisPlayer == null)
        {
            foreach (DemoHumanPlayer player in FindObjectsOfType<DemoHumanPlayer>())
            {
                thisPlayer = player;
            }
        }
        // Without a splash object there is nothing to wait on, so Update returns before the cards
        // are ever built.
        if (TossObject == null)
        {
            return;
        }
        // Once the toss splash is gone the mulligan cards are built, once.
        if (!TossObject.activeInHierarchy && !IsGettingCards)
        {
            IsGettingCards = true;
            StartCoroutine(EnableCard());
        }
        if (muliganPlayers.Count == 1 && maligan == false)
        {
            maligan = true;
        }


    }

    /// <summary>
    /// Coroutine that fills the panel from registered zones. For each of five positions it visits
    /// every registered player, so cards appear alternately on both sides with a 0.02 s pause after
    /// each, about 0.2 s in total for two players. It needs thisPlayer to be set, at least five
    /// cards in each zone and at least five parents in each slot list.
    /// </summary>
    IEnumerator EnableCard()
    {
        // Collects the opponent's offered card ids in draw order; they are serialized as JSON into
        // the mulligan event at the end.
        List<int> opponentCardIds = new List<int>();
        for (int j = 0; j < 5; j++)
        {
            foreach (MuliganPlayer muliganPlayer in muliganPlayers)
            {
                int playerID = muliganPlayer.playerId;
                // The zone whose playerId matches the local player goes into the clickable player
                // slots; every other registered zone fills the opponent slots.
                if (thisPlayer.playernetId == muliganPlayer.playerId)
                {

                    GameObject mobj = Instantiate(CardPrefab, playerMulliganCardParent[j].transform);

                    // The j-th zone card's cardId is looked up in the player's configuration to
                    // get the card definition that is displayed.
                    Card card = muliganPlayer.config.GetCard(muliganPlayer.zone.cards[j].cardId);
                    mobj.SetActive(true);
                    // The attack, health and cost icons are hidden on every spawned card, whatever
                    // its type.
                    mobj.transform.Find("AttackIcon").gameObject.SetActive(false);
                    mobj.transform.Find("HealthIcon").gameObject.SetActive(false);
                    mobj.transform.Find("CostIcon").gameObject.SetActive(false);
                    string cost = "";
                    // The displayed cost is the value of the first PayResourceCost among the
                    // card's costs; if the card has none, the cost stays an empty string.
                    Cost payResourceCost = card.costs.Find(x => x as PayResourceCost != null);
                    if (payResourceCost != null)
                    {
                        cost = (payResourceCost as PayResourceCost).value.ToString();
                    }
                    // Type ids 0, 1 and 2 are drawn as creature, spell and ability; any other id
                    // leaves the instantiated object with no MuliganCard data copied onto it.
                    switch (card.cardTypeId)
                    {
                        // Creature: stats[0] is shown as attack and stats[1] as health, so the
                        // card needs at least two stats. The name comes from the Family property
                        // rather than card.name.
                        case 0:
                            {
                                Element element = SetCardElement(card);
                                string _cardKind = SetCardClass(card);
                                string at = card.stats[0].effectiveValue.ToString();
                                string hp = card.stats[1].effectiveValue.ToString();
                                string name = card.GetStringProperty("Family");
                                int Cardid = card.id;
                                Sprite creatureSprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Sprites/{0}", card.GetStringProperty("Picture")));
                                Sprite background = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Backgrounds/{0}", card.GetStringProperty("Background")));
                                CmdspawnObj(mobj, name, hp, at, _cardKind, creatureSprite, background, element, Cardid, playerID, cost, j);
                                break;
                            }
                        // Spell: no stats are shown, and the fixed BGSpellCard background and
                        // Element.Earth are passed regardless of the card's keywords.
                        case 1:
                            {
                                string name = card.name;
                                int Cardid = card.id;
                                Sprite creatureSprite = Resources.Load<Sprite>(string.Format("Images/Cards/Spell/Sprites/{0}", card.GetStringProperty("Picture")));
                                Sprite background = BGSpellCard;
                                CmdspawnObj(mobj, name, "", "", "", creatureSprite, background, Element.Earth, Cardid, playerID, cost, j);
                                break;
                            }
                        // Ability: only stats[0] is read, and it is passed in the health slot with
                        // an empty attack.
                        case 2:
                            {
                                Element element = SetCardElement(card);
                                string _cardKind = SetCardClass(card);
                                string hp = card.stats[0].effectiveValue.ToString();
                                string name = card.name;
                                int Cardid = card.id;
                                Sprite creatureSprite = Resources.Load<Sprite>(string.Format("Images/Cards/Ability/Sprites/{0}", card.GetStringProperty("Picture")));
                                Sprite background = Resources.Load<Sprite>(string.Format("Images/Cards/Ability/Backgrounds/{0}", card.GetStringProperty("Background")));
                                CmdspawnObj(mobj, name, hp, "", _cardKind, creatureSprite, background, element, Cardid, playerID, cost, j);
                                break;
                            }
                    }
                    // Pausing here spaces out the spawns; the loop resumes on a later frame.
                    yield return new WaitForSeconds(0.02f);
                }
                else
                {
                    GameObject mobj = Instantiate(CardPrefab, opponentMulliganCardParent[j].transform);

                    Card card = muliganPlayer.config.GetCard(muliganPlayer.zone.cards[j].cardId);
                    // Only opponent ids are recorded for the event; the local player's cards are
                    // not added.
                    opponentCardIds.Add(muliganPlayer.zone.cards[j].cardId);
                    mobj.SetActive(true);
                    // Disables the opponent card's 2D collider, and the trailing false passed to
                    // CmdspawnObj hides its Button.
                    mobj.GetComponent<BoxCollider2D>().enabled = false;
                    mobj.transform.Find("AttackIcon").gameObject.SetActive(false);
                    mobj.transform.Find("HealthIcon").gameObject.SetActive(false);
                    mobj.transform.Find("CostIcon").gameObject.SetActive(false);
                    string cost = "";
                    Cost payResourceCost = card.costs.Find(x => x as PayResourceCost != null);
                    if (payResourceCost != null)
                    {
                        cost = (payResourceCost as PayResourceCost).value.ToString();
                    }
                    switch (card.cardTypeId)
                    {
                        case 0:
                            {
                                Element element = SetCardElement(card);
                                string _cardKind = SetCardClass(card);
                                string at = card.stats[0].effectiveValue.ToString();
                                string hp = card.stats[1].effectiveValue.ToString();
                                // Unlike the player side, an opponent creature is named by
                                // card.name, not by its Family property.
                                string name = card.name;
                                int Cardid = card.id;
                                Sprite creatureSprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Sprites/{0}", card.GetStringProperty("Picture")));
                                Sprite background = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Backgrounds/{0}", card.GetStringProperty("Background")));
                                CmdspawnObj(mobj, name, hp, at, _cardKind, creatureSprite, background, element, Cardid, playerID, cost, j, false);
                                break;
                            }
                        case 1:
                            {
                                string name = card.name;
                                int Cardid = card.id;
                                Sprite creatureSprite = Resources.Load<Sprite>(string.Format("Images/Cards/Spell/Sprites/{0}", card.GetStringProperty("Picture")));
                                Sprite background = BGSpellCard;
                                CmdspawnObj(mobj, name, "", "", "", creatureSprite, background, Element.Earth, Cardid, playerID, cost, j, false);
                                break;
                            }
                        case 2:
                            {
                                Element element = SetCardElement(card);
                                string _cardKind = SetCardClass(card);
                                string hp = card.stats[0].effectiveValue.ToString();
                                string name = card.name;
                                int Cardid = card.id;
                                Sprite creatureSprite = Resources.Load<Sprite>(string.Format("Images/Cards/Ability/Sprites/{0}", card.GetStringProperty("Picture")));
                                Sprite background = Resources.Load<Sprite>(string.Format("Images/Cards/Ability/Backgrounds/{0}", card.GetStringProperty("Background")));
                                CmdspawnObj(mobj, name, hp, "", _cardKind, creatureSprite, background, element, Cardid, playerID, cost, j, false);
                                break;
                            }
                    }
                    yield return new WaitForSeconds(0.02f);
                }
            }
        }
        // Queues the opponent ids as one mulligan event in GameEventManager.EventlistP1, stamped
        // with the current eventSquenceId; this happens only after every card has been spawned.
        EventData data = new EventData { obj = JsonConvert.SerializeObject(opponentCardIds), eventcode = OnlineMultiplayerManager.Instance.mulligan, eventSquenceId = GameEventManager.eventSquenceId };
        GameEventManager.EventlistP1.Add(data);
        Debug.LogError(data.obj.ToString() + JsonUtility.ToJson(opponentCardIds) + opponentCardIds.Count.ToString());
        Debug.LogError(JsonConvert.SerializeObject(data));
    }
    /// <summary>
    /// Guards OkButton so the selection is submitted at most once per component instance; nothing
    /// in this class resets it.
    /// </summary>
    bool click;
    /// <summary>
    /// Submits the local selection. The CardId of each clicked player card, in list order, goes to
    /// ChangeCard on the first DemoHumanPlayer found rather than on thisPlayer. All player cards
    /// are then hidden and a localized waiting message is shown. With nothing clicked, an empty
    /// array is sent.
    /// </summary>
    public void OkButton()
    {
        if (click == false)
        {
            click = true;
            GameUI.Instance.clickonce = false;
            List<int> instanceids = new List<int>();
            foreach (MuliganCard muliganCard in PlayermuliganCards)
            {
                if (muliganCard.IsClicked)
                {
                    instanceids.Add(muliganCard.CardId);
                }
            }
            FindObjectOfType<DemoHumanPlayer>().ChangeCard(instanceids.ToArray());
            foreach (MuliganCard muliganCard in PlayermuliganCards)
            {
                muliganCard.gameObject.SetActive(false);
            }
            muliganInfoText.text = CustomLocalization.Instance.GetText("Waiting for other player");
        }
    }

    /// <summary>
    /// Sorts a spawned card by an exact match on "player"; every other value, including null, sends
    /// it to the opponent list.
    /// </summary>
    public void GetCard(MuliganCard _muliganCard, string user)
    {
        if (user == "player")
        {
            PlayermuliganCards.Add(_muliganCard);
        }
        else
        {
            OpponentmuliganCards.Add(_muliganCard);
        }
    }
    /// <summary>
    /// Applies the mulligan to the zones: each clicked card is swapped with a random card at index
    /// 6 or later in its owner's zone, then the panel closes. Because it only swaps, each zone
    /// keeps its card count and is merely reordered.
    /// </summary>
    public void SwitchCard()
    {
        foreach (MuliganPlayer item in muliganPlayers)
        {
            if (thisPlayer.playernetId == item.playerId)
            {
                // Ids of the clicked cards; a random pick whose id is in this list is redrawn, so
                // a returned card can't come back as a replacement.
                List<int> instancePlayerIds = new List<int>();
                foreach (MuliganCard muliganCard in PlayermuliganCards)
                {
                    if (muliganCard.IsClicked)
                    {
                        instancePlayerIds.Add(muliganCard.CardId);
                    }
                }
                // Replacements are drawn only from index 6 up. Random.Range with ints excludes the
                // upper bound, so with 20 cards the pick falls between 6 and 19.
                int handSize = 6;
                foreach (MuliganCard muliganCard in PlayermuliganCards)
                {
                    if (muliganCard.IsClicked)
                    {
                        // Finds the first zone card with this id, so when the zone holds duplicate
                        // ids, the earliest copy is the one swapped.
                        int index = item.zone.cards.FindIndex(d => d.cardId == muliganCard.CardId);
                        if (index != -1)
                        {
                            RuntimeCard markedCard = item.zone.cards[index];
                            int random = Random.Range(handSize, item.zone.cards.Count);
                            int markedIndex = instancePlayerIds.FindIndex(d => d == item.zone.cards[random].cardId);
                            // Redraws until the picked card's id is not a clicked id; the loop
                            // ends only if at least one card from index 6 onward carries an
                            // unclicked id.
                            while (markedIndex != -1)
                            {
                                random = Random.Range(handSize, item.zone.cards.Count);
                                markedIndex = instancePlayerIds.FindIndex(d => d == item.zone.cards[random].cardId);
                            }
                            if (markedIndex == -1)
                            {
                                // The drawn card takes the selected card's position, and the
                                // selected card moves into the pool. Example: selected at index 2
                                // and random 11, so cards[2] becomes the old cards[11] and
                                // cards[11] becomes the selected card.
                                item.zone.cards[index] = item.zone.cards[random];
                                item.zone.cards[random] = markedCard;
                            }
                        }
                    }
                }

            }
            else
            {
                // For an opponent zone, the redraw exclusion ids still come from the local
                // player's clicked cards, while the cards to swap come from OpponentmuliganCards.
                List<int> instanceplayerIds = new List<int>();
                foreach (MuliganCard muliganCard in PlayermuliganCards)
                {
                    if (muliganCard.IsClicked)
                    {
                        instanceplayerIds.Add(muliganCard.CardId);
                    }
                }
                int handSize = 6;
                foreach (MuliganCard muliganCard in OpponentmuliganCards)
                {
                    if (muliganCard.IsClicked)
                    {
                        // There is no not-found check here, so the id of every clicked opponent
                        // card must exist in this zone.
                        int index = item.zone.cards.FindIndex(d => d.cardId == muliganCard.CardId);
                        RuntimeCard markedCard = item.zone.cards[index];
                        int random = Random.Range(handSize, item.zone.cards.Count);
                        int markedIndex = instanceplayerIds.FindIndex(d => d == item.zone.cards[random].cardId);
                        while (markedIndex != -1)
                        {
                            random = Random.Range(handSize, item.zone.cards.Count);
                            markedIndex = instanceplayerIds.FindIndex(d => d == item.zone.cards[random].cardId);
                        }
                        if (markedIndex == -1)
                        {
                            item.zone.cards[index] = item.zone.cards[random];
                            item.zone.cards[random] = markedCard;
                        }
                    }
                }

            }
        }
        // Closes the panel once every registered zone has been processed, whether or not any card
        // was clicked.
        RpcClosePanel();
    }



    /// <summary>
    /// Shows the battlefield and the end-turn button through GameUI, then deactivates this object;
    /// deactivation stops Update and any coroutine started on this component.
    /// </summary>
    public void RpcClosePanel()
    {
        GameUI.Instance.BattleField.SetActive(true);
        GameUI.Instance.endturnbtn.SetActive(true);
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Maps the first keyword whose valueId is 2 to 6 onto Fire, Water, Tree, Earth or Metal and
    /// stops there. Other valueIds are skipped, and with no match the result is Element.None.
    /// Example: valueIds 7, 3, 2 give Water.
    /// </summary>
    private Element SetCardElement(CCGKit.Card c)
    {
        Element element = Element.None;
        foreach (RuntimeKeyword runtimeKeyword in c.keywords)
        {
            if (runtimeKeyword.valueId == 2)
            {
                element = Element.Fire;
                break;
            }
            else if (runtimeKeyword.valueId == 3)
            {
                element = Element.Water;
                break;
            }
            else if (runtimeKeyword.valueId == 4)
            {
                element = Element.Tree;
                break;
            }
            else if (runtimeKeyword.valueId == 5)
            {
                element = Element.Earth;
                break;
            }
            else if (runtimeKeyword.valueId == 6)
            {
                element = Element.Metal;
                break;
            }
        }
        return element;
    }

    /// <summary>
    /// The class label is the card's Kind string property, passed on as _cardKind.
    /// </summary>
    private string SetCardClass(CCGKit.Card c)
    {
        return c.GetStringProperty("Kind");
    }

    #region OfflineMulligan
    /// <summary>
    /// Offline variant of EnableCard. It registers thisPlayer's and the opponent's first zones and
    /// waits two seconds. Then, for each id in netmsg, it draws that same card definition into slot
    /// j on every registered side, with the player side's stats taken from cd.
    /// </summary>
    public IEnumerator instanceCard(int[] netmsg, cardData[] cd)
    {
        int j = 0;
        // Appends to muliganPlayers; if zones were already registered, the loops below also visit
        // those earlier entries.
        GetZone(thisPlayer.playernetId, thisPlayer.playerInfo.zones[0], GameManager.Instance.config);
        GetZone(thisPlayer.opponentInfo.netId, thisPlayer.opponentInfo.zones[0], GameManager.Instance.config);
        yield return new WaitForSeconds(2);
        int cind = 0;
        foreach (var item in netmsg)
        {
            // Ids beyond the number of player slots are skipped rather than placed.
            if (j < playerMulliganCardParent.Count)
            {
                foreach (MuliganPlayer muliganPlayer in muliganPlayers)
                {
                    int playerID = muliganPlayer.playerId;
                    if (thisPlayer.playernetId == muliganPlayer.playerId)
                    {

                        GameObject mobj = Instantiate(CardPrefab, playerMulliganCardParent[j].transform);

                        // The card comes straight from the netmsg id, not from the zone's cards,
                        // so zone order has no effect on what is shown here.
                        Card card = muliganPlayer.config.GetCard(item);
                        mobj.SetActive(true);
                        mobj.transform.Find("AttackIcon").gameObject.SetActive(false);
                        mobj.transform.Find("HealthIcon").gameObject.SetActive(false);
                        mobj.transform.Find("CostIcon").gameObject.SetActive(false);
                        // cd is read in step with netmsg, so it needs at least as many entries.
                        // Only the local player's card gets its original and base stats
                        // overwritten from cd before display, and only a card with attack and
                        // life (two stats); spell and ability cards keep theirs.
                        if (card.stats.Count > 1)
                        {
                            card.stats[0].originalValue = cd[cind].attack;
                            card.stats[0].baseValue = cd[cind].attack;
                            card.stats[1].originalValue = cd[cind].life;
                            card.stats[1].baseValue = cd[cind].life;
                        }
                        string cost = "";
                        Cost payResourceCost = card.costs.Find(x => x as PayResourceCost != null);
                        if (payResourceCost != null)
                        {
                            cost = (payResourceCost as PayResourceCost).value.ToString();
                        }
                        switch (card.cardTypeId)
                        {
                            case 0:
                                {
                                    Element element = SetCardElement(card);
                                    string _cardKind = SetCardClass(card);
                                    string at = card.stats[0].effectiveValue.ToString();
                                    string hp = card.stats[1].effectiveValue.ToString();
                                    string name = card.GetStringProperty("Family");
                                    int Cardid = card.id;
                                    Sprite creatureSprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Sprites/{0}", card.GetStringProperty("Picture")));
                                    Sprite background = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Backgrounds/{0}", card.GetStringProperty("Background")));
                                    CmdspawnObj(mobj, name, hp, at, _cardKind, creatureSprite, background, element, Cardid, playerID, cost, j);
                                    break;
                                }
                            case 1:
                                {
                                    string name = card.name;
                                    int Cardid = card.id;
                                    Sprite creatureSprite = Resources.Load<Sprite>(string.Format("Images/Cards/Spell/Sprites/{0}", card.GetStringProperty("Picture")));
                                    Sprite background = BGSpellCard;
                                    CmdspawnObj(mobj, name, "", "", "", creatureSprite, background, Element.Earth, Cardid, playerID, cost, j);
                                    break;
                                }
                            case 2:
                                {
                                    Element element = SetCardElement(card);
                                    string _cardKind = SetCardClass(card);
                                    string hp = card.stats[0].effectiveValue.ToString();
                                    string name = card.name;
                                    int Cardid = card.id;
                                    Sprite creatureSprite = Resources.Load<Sprite>(string.Format("Images/Cards/Ability/Sprites/{0}", card.GetStringProperty("Picture")));
                                    Sprite background = Resources.Load<Sprite>(string.Format("Images/Cards/Ability/Backgrounds/{0}", card.GetStringProperty("Background")));
                                    CmdspawnObj(mobj, name, hp, "", _cardKind, creatureSprite, background, element, Cardid, playerID, cost, j);
                                    break;
                                }
                        }
                        yield return new WaitForSeconds(0.02f);
                    }
                    else
                    {
                        GameObject mobj = Instantiate(CardPrefab, opponentMulliganCardParent[j].transform);

                        Card card = muliganPlayer.config.GetCard(item);
                        mobj.SetActive(true);
                        // As in EnableCard, opponent cards get their collider disabled and their
                        // Button hidden through the trailing false.
                        mobj.GetComponent<BoxCollider2D>().enabled = false;
                        mobj.transform.Find("AttackIcon").gameObject.SetActive(false);
                        mobj.transform.Find("HealthIcon").gameObject.SetActive(false);
                        mobj.transform.Find("CostIcon").gameObject.SetActive(false);
                        string cost = "";
                        Cost payResourceCost = card.costs.Find(x => x as PayResourceCost != null);
                        if (payResourceCost != null)
                        {
                            cost = (payResourceCost as PayResourceCost).value.ToString();
                        }
                        switch (card.cardTypeId)
                        {
                            case 0:
                                {
                                    Element element = SetCardElement(card);
                                    string _cardKind = SetCardClass(card);
                                    string at = card.stats[0].effectiveValue.ToString();
                                    string hp = card.stats[1].effectiveValue.ToString();
                                    string name = card.name;
                                    int Cardid = card.id;
                                    Sprite creatureSprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Sprites/{0}", card.GetStringProperty("Picture")));
                                    Sprite background = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Backgrounds/{0}", card.GetStringProperty("Background")));
                                    CmdspawnObj(mobj, name, hp, at, _cardKind, creatureSprite, background, element, Cardid, playerID, cost, j, false);
                                    break;
                                }
                            case 1:
                                {
                                    string name = card.name;
                                    int Cardid = card.id;
                                    Sprite creatureSprite = Resources.Load<Sprite>(string.Format("Images/Cards/Spell/Sprites/{0}", card.GetStringProperty("Picture")));
                                    Sprite background = BGSpellCard;
                                    CmdspawnObj(mobj, name, "", "", "", creatureSprite, background, Element.Earth, Cardid, playerID, cost, j, false);
                                    break;
                                }
                            case 2:
                                {
                                    Element element = SetCardElement(card);
                                    string _cardKind = SetCardClass(card);
                                    string hp = card.stats[0].effectiveValue.ToString();
                                    string name = card.name;
                                    int Cardid = card.id;
                                    Sprite creatureSprite = Resources.Load<Sprite>(string.Format("Images/Cards/Ability/Sprites/{0}", card.GetStringProperty("Picture")));
                                    Sprite background = Resources.Load<Sprite>(string.Format("Images/Cards/Ability/Backgrounds/{0}", card.GetStringProperty("Background")));
                                    CmdspawnObj(mobj, name, hp, "", _cardKind, creatureSprite, background, element, Cardid, playerID, cost, j, false);
                                    break;
                                }
                        }
                        yield return new WaitForSeconds(0.02f);
                    }
                }
            }
            // Both counters advance even when an id is skipped, so j and cind stay equal
            // throughout.
            j++; cind++;
        }
    }
    #endregion
}

/// <summary>
/// Serializable record linking a player id to its zone and configuration. SwitchCard reorders
/// zone.cards in place, and EnableCard reads its first five entries.
/// </summary>
[System.Serializable]
public class MuliganPlayer
{
    public int playerId;
    public RuntimeZone zone;
    public GameConfiguration config;
}
