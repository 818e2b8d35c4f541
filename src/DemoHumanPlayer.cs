using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CCGKit;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// The local human player of a match: receives the match messages from the server and keeps the
/// hand and board views in step with them.
/// </summary>
public class DemoHumanPlayer : Player
{
    public static DemoHumanPlayer Instance;

    public GameUI gameUI;
    public bool isInteractionPaused;
    public int leftMoveAbilties;
    public Stat manaStat;
    public Stat lifeStat;

    public GameObject creatureCardViewPrefab;
    public GameObject opponentCardPrefab;
    public GameObject boardCreaturePrefab;
    public GameObject boardAbilityCardPrefab;
    public GameObject boardSpellPrefab;
    public GameObject opponentTargetingArrowPrefab;
    /// <summary>The board areas; a hand card dropped on playerBoard is played.</summary>
    public GameObject playerBoard;
    public GameObject opponentBoard;
    public PlayerManaBar playerManaBar;
    public PlayerManaBar opponentManaBar;
    public TextMeshPro playerLifeText;
    public TextMeshPro opponentLifeText;
    public float cardSpacing = 1.5f;

    public List<CardView> playerHandCards = new List<CardView>();
    public List<GameObject> opponentHandCards = new List<GameObject>();
    public List<BoardCreature> playerBoardCards = new List<BoardCreature>();
    public List<BoardCreature> opponentBoardCards = new List<BoardCreature>();

    public RuntimeZone boardZone;
    public RuntimeZone opponentBoardZone;

    public int turnDuration;
    /// <summary>The number of cards in the opponent's hand, which this player only knows by count.</summary>
    public int opponentHandSize;

    bool gameStarted;
    bool gameEnding;

    protected virtual void Awake()
    {
        isHuman = true;
        Instance = this;
        gameUI = FindObjectOfType<GameUI>();
        if (OnlineMultiplayerManager.Instance != null && !OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer.Contains(this))
        {
            OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer.Add(this);
        }
    }

    public bool IsGameStarted()
    {
        return gameStarted;
    }

    /// <summary>
    /// Takes the start state of both players from the server; the first message also sets up the
    /// local game state, its rules and the displays of life and mana.
    /// </summary>
    public IEnumerator startGame(StartGameMessage msg)
    {
        gameStarted = true;
        if (effectSolver == null)
        {
            playernetId = msg.player.netId;
            turnDuration = msg.turnDuration;
            gameState.players = new List<PlayerInfo> { playerInfo, opponentInfo };
            effectSolver = new EffectSolver(gameState, msg.rngSeed, true);
            LoadState(msg.player, msg.opponent);
            manaStat = playerInfo.namedStats["Mana"];
            lifeStat = playerInfo.namedStats["Life"];
            boardZone = playerInfo.namedZones["Board"];
            opponentBoardZone = opponentInfo.namedZones["Board"];
            effectSolver.SetTriggers(playerInfo);
            effectSolver.SetTriggers(opponentInfo);
            Watch(playerInfo, playerManaBar, playerLifeText);
            Watch(opponentInfo, opponentManaBar, opponentLifeText);
            foreach (var avatar in FindObjectsOfType<PlayerAvatar>())
                avatar.playerInfo = avatar.IsBottom ? playerInfo : opponentInfo;
            EventManager.GameStartSoundEvent?.Invoke();
        }
        else
        {
            // The real start: random targets are picked from the server's seed, as on the server.
            if (msg.startgame) effectSolver.rng = new System.Random(msg.rngSeed);
            LoadState(msg.player, msg.opponent);
        }
        yield break;
    }

    /// <summary>Shows the player's mana and life, and ends the game when its life runs out.</summary>
    void Watch(PlayerInfo player, PlayerManaBar manaBar, TextMeshPro lifeText)
    {
        var mana = player.namedStats["Mana"];
        var life = player.namedStats["Life"];
        mana.onValueChanged += (oldValue, newValue) => { if (manaBar != null) manaBar.SetMana(newValue); };
        life.onValueChanged += (oldValue, newValue) =>
        {
            if (lifeText != null) lifeText.text = newValue.ToString();
            if (newValue <= 0 && !gameEnding && manager != null)
            {
                gameEnding = true;
                manager.GameEnding(playerInfo.netId, player == playerInfo ? EndGameType.Loss : EndGameType.Win);
            }
        };
        if (manaBar != null) manaBar.SetMana(mana.effectiveValue);
        if (lifeText != null) lifeText.text = life.effectiveValue.ToString();
    }

    /// <summary>Brings both players' stats and visible zones in line with the server's view.</summary>
    void LoadState(NetPlayerInfo player, NetPlayerInfo opponent)
    {
        LoadPlayer(playerInfo, player);
        LoadPlayer(opponentInfo, opponent);
        var hand = opponent.staticZones.FirstOrDefault(x => x.zoneId == opponentInfo.namedZones["Hand"].zoneId);
        if (hand != null) opponentHandSize = hand.numCards;
        SyncViews();
    }

    void LoadPlayer(PlayerInfo info, NetPlayerInfo net)
    {
        info.id = net.id;
        info.netId = net.netId;
        info.currentCardInstanceId = net.currentCardInstanceId;
        foreach (var netStat in net.stats)
        {
            if (!info.stats.TryGetValue(netStat.statId, out Stat stat))
                info.stats[netStat.statId] = info.namedStats[netStat.name] = stat = NetworkingUtils.GetRuntimeStat(netStat);
            SetStat(stat, netStat);
        }
        foreach (var zone in GameManager.Instance.config.gameZones.FindAll(x => x.owner != ZoneOwner.Shared))
        {
            if (!info.zones.ContainsKey(zone.id))
                info.zones[zone.id] = info.namedZones[zone.name] = new RuntimeZone { zoneId = zone.id, name = zone.name, maxCards = zone.hasMaxSize ? zone.maxSize : int.MaxValue };
        }
        foreach (var zone in net.staticZones.Where(x => x.cards != null))
            LoadZone(info, info.zones[zone.zoneId], zone.cards.Select(x => new NetCard { cardId = x.cardId, instanceId = x.instanceId }).ToList());
        foreach (var zone in net.dynamicZones.Where(x => x.cards != null))
            LoadZone(info, info.zones[zone.zoneId], zone.cards.ToList());
    }

    static void SetStat(Stat stat, NetStat netStat)
    {
        stat.modifiers = (netStat.modifiers ?? new NetModifier[0]).Select(x => new Modifier(x.value, x.duration)).ToList();
        stat.baseValue = netStat.baseValue;
    }

    void LoadZone(PlayerInfo owner, RuntimeZone zone, List<NetCard> cards)
    {
        foreach (var card in zone.cards.Where(x => !cards.Exists(c => c.instanceId == x.instanceId)).ToList())
            zone.RemoveCard(card);
        foreach (var netCard in cards)
        {
            var card = zone.cards.Find(x => x.instanceId == netCard.instanceId);
            if (card == null)
                zone.AddCard(NewCard(owner, netCard));
            else if (netCard.stats != null)
                foreach (var netStat in netCard.stats)
                    if (card.stats.TryGetValue(netStat.statId, out Stat stat)) SetStat(stat, netStat);
        }
    }

    /// <summary>This side's copy of a card: stats from the server's card, or else from its definition.</summary>
    RuntimeCard NewCard(PlayerInfo owner, NetCard netCard)
    {
        var card = new RuntimeCard { cardId = netCard.cardId, instanceId = netCard.instanceId, ownerPlayer = owner };
        var stats = netCard.stats != null ? netCard.stats.Select(NetworkingUtils.GetRuntimeStat) : GameManager.Instance.config.GetCard(netCard.cardId).stats.Select(x => (Stat)x.Clone());
        foreach (var stat in stats)
            card.stats[stat.statId] = card.namedStats[stat.name] = stat;
        foreach (var keyword in netCard.keywords ?? GameManager.Instance.config.GetCard(netCard.cardId).keywords.Select(NetworkingUtils.GetNetKeyword).ToArray())
            card.keywords.Add(NetworkingUtils.GetRuntimeKeyword(keyword));
        effectSolver.SetDestroyConditions(card);
        effectSolver.SetTriggers(card);
        return card;
    }

    public void OnStartTurn(StartTurnMessage msg)
    {
        isActivePlayer = msg.isRecipientTheActivePlayer;
        gameState.currentPlayer = isActivePlayer ? playerInfo : opponentInfo;
        gameState.currentOpponent = isActivePlayer ? opponentInfo : playerInfo;
        LoadState(msg.player, msg.opponent);
        // A creature that an earlier one's ability took off the board (back to the hand) has no turn there.
        var board = isActivePlayer ? playerBoardCards : opponentBoardCards;
        foreach (var creature in board.ToList())
            if (board.Contains(creature)) creature.OnStartTurn();
        if (isActivePlayer)
        {
            EventManager.YourTurnEvent?.Invoke();
            gameUI.endTurnButton.SetEnabled(true);
            if (gameUI.isAutoPlay) StartCoroutine(AutoPlay());
        }
        UpdateHandHighlight();
        gameUI.timer = manager.StartCoroutine(gameUI.TurnTimer(turnDuration));
    }

    public void OnEndTurn(EndTurnMessage msg)
    {
        if (!msg.isRecipientTheActivePlayer) return;
        isActivePlayer = false;
        foreach (var creature in playerBoardCards)
            creature.OnEndTurn();
        gameUI.endTurnButton.SetEnabled(false);
        UpdateHandHighlight();
        EventManager.YourTurnEndEvent?.Invoke();
    }

    public IEnumerator OnPlayerDrewCard(PlayerDrewCardsMessage msg)
    {
        var hand = playerInfo.namedZones["Hand"];
        foreach (var netCard in msg.cards.Where(x => hand.cards.All(c => c.instanceId != x.instanceId)))
        {
            hand.AddCard(NewCard(playerInfo, netCard));
            EventManager.NewCardAddSoundEvent?.Invoke();
        }
        SyncViews();
        UpdateHandHighlight();
        yield break;
    }

    public void OnOpponentDrewCards(OpponentDrewCardsMessage msg)
    {
        opponentHandSize += msg.numCards;
        SyncViews();
    }

    /// <summary>The opponent played or moved a card: it is moved on this side and paid for.</summary>
    public void OnCardMoved(CardMovedMessage msg)
    {
        if (msg.playerNetId != opponentInfo.netId) return;
        var origin = opponentInfo.zones[msg.originZoneId];
        var card = origin.cards.Find(x => x.instanceId == msg.card.instanceId) ?? NewCard(opponentInfo, msg.card);
        origin.RemoveCard(card);
        var spell = card.cardType.name == "Spell" ? Instantiate(boardSpellPrefab, opponentBoard.transform) : null;
        opponentInfo.zones[msg.destinationZoneId].AddCard(card);
        if (spell != null) Destroy(spell);
        if (origin.name == "Hand")
        {
            opponentHandSize--;
            var cost = GameManager.Instance.config.GetCard(card.cardId).costs.Find(x => x is PayResourceCost) as PayResourceCost;
            if (cost != null) opponentInfo.stats[cost.statId].baseValue -= cost.value;
        }
        EventManager.EnemyCardAddEvent?.Invoke();
        SyncViews();
    }

    /// <summary>
    /// Two creatures fought on the server: when the attacker hits, each takes the life the server
    /// left it, so a state synced in between is not hit twice.
    /// </summary>
    public void OnCreatureAttacked(CreatureAttackedMessage msg)
    {
        bool mine = msg.attackingPlayerNetId == playerInfo.netId;
        var attacker = (mine ? playerBoardCards : opponentBoardCards).Find(x => x.card.instanceId == msg.attackingCardInstanceId);
        var attacked = (mine ? opponentBoardCards : playerBoardCards).Find(x => x.card.instanceId == msg.attackedCardInstanceId);
        if (attacker == null) return;
        // The attacker's ability may have destroyed the attacked creature before the fight: the
        // attacker still takes the strike back that the server gave it.
        if (attacked == null)
        {
            attacker.card.namedStats["Life"].baseValue = msg.attackingLife;
            return;
        }
        if (!mine) ShowOpponentArrow(attacker, attacked.gameObject);
        CombatAnimation.PlayFightAnimation(attacker.gameObject, attacked.gameObject, 0.5f, () =>
        {
            attacked.card.namedStats["Life"].baseValue = msg.attackedLife;
            attacker.card.namedStats["Life"].baseValue = msg.attackingLife;
        });
    }

    /// <summary>An opponent's creature hit this player.</summary>
    public void OnPlayerAttacked(PlayerAttackedMessage msg)
    {
        var attacker = opponentBoardCards.Find(x => x.card.instanceId == msg.attackingCardInstanceId);
        var avatar = FindObjectsOfType<PlayerAvatar>().FirstOrDefault(x => x.IsBottom);
        if (attacker != null && avatar != null) ShowOpponentArrow(attacker, avatar.gameObject);
        CombatAnimation.PlayPlayerFightAnimation(attacker != null ? attacker.gameObject : null, avatar != null ? avatar.gameObject : null, 0.5f,
            () => effectSolver.FightPlayer(msg.attackingPlayerNetId, msg.attackingCardInstanceId, true));
    }

    /// <summary>
    /// Shows the opponent's arrow from its attacking creature to the target while the fight plays
    /// (0.35 s there and 0.35 s back).
    /// </summary>
    void ShowOpponentArrow(BoardCreature attacker, GameObject target)
    {
        var arrow = Instantiate(opponentTargetingArrowPrefab, attacker.transform.position, Quaternion.identity).GetComponent<OpponentTargetingArrow>();
        arrow.SetTarget(target);
        Destroy(arrow.gameObject, 0.7f);
    }

    /// <summary>The other player's mulligan selection: each mulligan card takes it that is its own.</summary>
    public void OnCardSelected(CardSelectedMessage msg)
    {
        foreach (var card in FindObjectsOfType<MuliganCard>())
            card.OnCardSelected(msg);
    }

    /// <summary>Shows the result: the winner's or the loser's panel with the player's record.</summary>
    public IEnumerator onEndGames(EndGameMessage msg)
    {
        gameStarted = false;
        isActivePlayer = false;
        gameUI.endTurnButton.SetEnabled(false);
        bool win = msg.winnerPlayerIndex == playerInfo.netId;
        EventManager.OnBackgroundMusicDelegateEvent(win ? "win" : "lose", 0.17f);
        yield return new WaitForSeconds(1f);
        var result = FindObjectOfType<GameResultHandler>(true);
        result.WinnerPanel.SetActive(win);
        result.LooserPanel.SetActive(!win);
        result.gameObject.SetActive(true);
        var data = LeagueManager.Instance.getUserDetails.data;
        result.setdata(data.battle_data.leaguePoints.ToString(), data.battle_data.wins.ToString(), data.battle_data.draws.ToString(),
            data.league_data.pointsToNextLeague, data.battle_data.battles.ToString(), data.battle_data.fuel, data.league_data.leagueName);
    }

    /// <summary>Whether this player may act now: its turn, and nothing paused or playing.</summary>
    public bool CanAct()
    {
        return gameStarted && isActivePlayer && !isInteractionPaused && !VfxHandlerScript.Instance.abilityinuse && !VfxHandlerScript.Instance.cardMove;
    }

    /// <summary>Plays the hand card onto the board, paying its cost; a card that cannot be played goes back.</summary>
    public void PlayCard(CardView cardView)
    {
        if (!CanAct() || !cardView.CanBePlayed(this))
        {
            RearrangeHand();
            return;
        }
        var card = cardView.card;
        var hand = playerInfo.namedZones["Hand"];
        manaStat.baseValue -= cardView.manaCost;
        // The card is on this side's board before the server's answer (an ability's) comes back. A
        // spell's board view stands while it resolves there, and goes with it to the graveyard.
        var spell = card.cardType.name == "Spell" ? Instantiate(boardSpellPrefab, playerBoard.transform) : null;
        effectSolver.MoveCard(playerInfo.netId, card, "Hand", "Board");
        if (spell != null) Destroy(spell);
        EventManager.CardPlaceSoundEvent?.Invoke();
        SyncViews();
        manager.OnMoveCard(Envelope(new MoveCardMessage
        {
            playerNetId = playerInfo.netId, cardid = card.cardId, cardInstanceId = card.instanceId, originZoneId = hand.zoneId,
            destinationZoneId = boardZone.zoneId, targetInfo = new int[0], card = NetworkingUtils.GetNetCard(card)
        }));
        UpdateHandHighlight();
    }

    /// <summary>The creature attacks another creature, once a turn (twice with double attack).</summary>
    public void FightCreature(BoardCreature attacker, BoardCreature attacked)
    {
        if (!UseAttack(attacker)) return;
        manager.OnFightCreatur(Envelope(new FightCreatureMessage
        {
            attackingPlayerNetId = playerInfo.netId, attackingCardInstanceId = attacker.card.instanceId, attackedCardInstanceId = attacked.card.instanceId
        }));
    }

    /// <summary>The creature attacks the opponent, whose life drops by its attack.</summary>
    public void FightPlayer(BoardCreature attacker)
    {
        if (!UseAttack(attacker)) return;
        manager.OnFightPlayer(Envelope(new FightPlayerMessage { attackingPlayerNetId = playerInfo.netId, cardInstanceId = attacker.card.instanceId }));
        var avatar = FindObjectsOfType<PlayerAvatar>().FirstOrDefault(x => !x.IsBottom);
        CombatAnimation.PlayPlayerFightAnimation(attacker.gameObject, avatar != null ? avatar.gameObject : null, 0.5f,
            () => effectSolver.FightPlayer(playerInfo.netId, attacker.card.instanceId, true));
    }

    bool UseAttack(BoardCreature attacker)
    {
        if (!CanAct() || attacker.ownerPlayer != this || !attacker.isPlayable || attacker.isStopped || (attacker.isAttacked && !attacker.canDoubleAttack))
            return false;
        if (attacker.isAttacked) attacker.canDoubleAttack = false;
        attacker.isAttacked = true;
        attacker.SetHighlightingEnabled(attacker.canDoubleAttack);
        var time = attacker.creatureAbilities != null ? attacker.creatureAbilities.timeToUseAbilties : TimeToUseAbilties.SupportCard;
        if (time == TimeToUseAbilties.OnAttack || time == TimeToUseAbilties.OnStartTurnAndOnattack || time == TimeToUseAbilties.AttackandDefence)
            attacker.UseAbility();
        return true;
    }

    /// <summary>Ends this player's turn (the end-turn button).</summary>
    public void StopTurn()
    {
        manager.OnStopTurn(Envelope(new StopTurnMessage { recipientNetId = playerInfo.netId }));
    }

    /// <summary>Sends the mulligan: the cards the player wants swapped for others of the deck.</summary>
    public void ChangeCard(int[] instanceIds)
    {
        manager.OnCardFinishChange(Envelope(new ChangeCardFinishMessage { cradid = instanceIds }), playerInfo.netId);
    }

    /// <summary>A card was moved by an ability: the views follow the zones.</summary>
    public void DanCardMove(NetCard netCard, PlayerInfo targetPlayer, DemoHumanPlayer localPlayer)
    {
        SyncViews();
    }

    public void DestroyCardPreview()
    {
    }

    /// <summary>Whether a spell card may be played now.</summary>
    public bool returnAvalibility(RuntimeCard card)
    {
        return true;
    }

    /// <summary>Whether the local board has room for one more card.</summary>
    public bool ReturnZoneCount()
    {
        RuntimeZone board;
        if (!playerInfo.namedZones.TryGetValue("Board", out board))
            return false;
        return board.cards.Count < board.maxCards;
    }

    /// <summary>Keeps the player from acting while an ability plays for the given time.</summary>
    public void waitfor(float seconds)
    {
        StartCoroutine(PauseFor(seconds));
    }

    IEnumerator PauseFor(float seconds)
    {
        isInteractionPaused = true;
        gameUI.endTurnButton.SetEnabled(false);
        yield return new WaitForSeconds(seconds);
        isInteractionPaused = false;
        gameUI.endTurnButton.SetEnabled(isActivePlayer);
    }

    /// <summary>A card came back to the hand: it may be playable again.</summary>
    public void CallingfromIronBoomrang()
    {
        UpdateHandHighlight();
    }

    /// <summary>Lights the hand cards this player can play now.</summary>
    void UpdateHandHighlight()
    {
        foreach (var view in playerHandCards)
            if (view.glowSprite != null) view.glowSprite.enabled = isActivePlayer && view.CanBePlayed(this);
    }

    /// <summary>
    /// Makes the views match the zones: a view for each card in the hands and on the boards, none
    /// for cards that left them.
    /// </summary>
    void SyncViews()
    {
        var hand = playerInfo.namedZones["Hand"].cards;
        foreach (var view in playerHandCards.Where(x => !hand.Exists(c => c.instanceId == x.card.instanceId)).ToList())
        {
            playerHandCards.Remove(view);
            Destroy(view.gameObject);
        }
        foreach (var card in hand.Where(c => !playerHandCards.Exists(x => x.card.instanceId == c.instanceId)))
        {
            var go = Instantiate(creatureCardViewPrefab, gameUI.playerHandCardsParent);
            var handCard = go.AddComponent<HandCard>();
            handCard.ownerPlayer = this;
            handCard.boardZone = playerBoard;
            var view = go.GetComponent<CardView>();
            view.PopulateWithInfo(card);
            playerHandCards.Add(view);
        }
        while (opponentHandCards.Count > opponentHandSize)
        {
            Destroy(opponentHandCards[0]);
            opponentHandCards.RemoveAt(0);
        }
        while (opponentHandCards.Count < opponentHandSize)
            opponentHandCards.Add(Instantiate(opponentCardPrefab, gameUI.opponentHandCardsParent));
        SyncBoard(boardZone, playerBoardCards, this);
        SyncBoard(opponentBoardZone, opponentBoardCards, null);
        RearrangeHand();
        RearrangeOpponentHand();
        RearrangeBottomBoard();
        RearrangeTopBoard();
    }

    void SyncBoard(RuntimeZone zone, List<BoardCreature> views, DemoHumanPlayer owner)
    {
        if (zone == null) return;
        foreach (var view in views.Where(x => x == null || !zone.cards.Contains(x.card)).ToList())
        {
            views.Remove(view);
            if (view != null) view.GetDestroy();
        }
        foreach (var card in zone.cards.Where(c => !views.Exists(x => x.card == c)).ToList())
        {
            var prefab = card.cardType.name == "Ability" ? boardAbilityCardPrefab : boardCreaturePrefab;
            var creature = Instantiate(prefab, (owner != null ? playerBoard : opponentBoard).transform).GetComponent<BoardCreature>();
            creature.ownerPlayer = owner;
            creature.CardRank = views.Count;
            creature.PopulateWithInfo(card);
            views.Add(creature);
        }
    }

    public void NewArrangmentPlayer(BoardCreature removed)
    {
        playerBoardCards.Remove(removed);
    }

    public void NewArrangmentOpponent(BoardCreature removed)
    {
        opponentBoardCards.Remove(removed);
    }

    public void RearrangeHand()
    {
        Arrange(playerHandCards.Select(x => x.transform), gameUI.playerHandCardsParent);
    }

    public void RearrangeOpponentHand()
    {
        Arrange(opponentHandCards.Select(x => x.transform), gameUI.opponentHandCardsParent);
    }

    public void RearrangeBottomBoard()
    {
        Arrange(playerBoardCards.Select(x => x.transform), playerBoard != null ? playerBoard.transform : null);
    }

    public void RearrangeTopBoard()
    {
        Arrange(opponentBoardCards.Select(x => x.transform), opponentBoard != null ? opponentBoard.transform : null);
    }

    /// <summary>Lines the cards up side by side, centred on the area.</summary>
    void Arrange(IEnumerable<Transform> cards, Transform area)
    {
        var list = cards.ToList();
        for (int i = 0; i < list.Count; i++)
            list[i].DOMove(area.position + Vector3.right * (i - (list.Count - 1) / 2f) * cardSpacing, 0.2f);
    }

    /// <summary>
    /// Plays the turn for the player while auto play is on: the cards it can pay for, then an
    /// attack with each ready creature (on a creature while the opponent has one, else on the
    /// opponent where the game type allows), then the end.
    /// </summary>
    public IEnumerator AutoPlay()
    {
        yield return new WaitForSeconds(1f);
        foreach (var view in playerHandCards.ToList())
        {
            if (!gameUI.isAutoPlay || !CanAct() || !view.CanBePlayed(this)) continue;
            PlayCard(view);
            yield return new WaitForSeconds(1f);
        }
        foreach (var creature in playerBoardCards.ToList())
        {
            if (!gameUI.isAutoPlay || creature == null) continue;
            var target = opponentBoardCards.FirstOrDefault(x => x != null);
            if (target != null) FightCreature(creature, target);
            else if (CanAttackPlayer(opponentInfo)) FightPlayer(creature);
            yield return new WaitForSeconds(1f);
        }
        if (gameUI.isAutoPlay && isActivePlayer) StopTurn();
    }
}
