using System.Collections.Generic;
using System.Linq;
using CCGKit;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;
using static BattleTests;

/// <summary>The creature abilities in a match against the AI (issue 12, jobs I1–I5).</summary>
public class AbilityTests
{
    /// <summary>
    /// The battle scene with what the abilities show on: the effect player and the state icons,
    /// two icon slots a side for each of five cards.
    /// </summary>
    static DemoHumanPlayer AbilityBattle(BackendFixture backend, params int[] cards)
    {
        Random.InitState(3);
        Host.SceneBuilders["_Game"] = () =>
        {
            new GameObject("DamageEffectController").AddComponent<DamageEffectController>();
            var states = new GameObject("StateHandler").AddComponent<StateHandler>();
            List<CardIconStates> Slots() => Enumerable.Range(0, 5).Select(i => new CardIconStates
            {
                AdvantageStateIcons = Icons(), DisadvantageStateIcons = Icons(),
            }).ToList();
            List<CardStateData> Icons() => Enumerable.Range(0, 2).Select(i => new CardStateData
            {
                stateIconImage = new GameObject("Icon").AddComponent<StateIconPopup>().gameObject.AddComponent<SpriteRenderer>()
            }).ToList();
            (states.PlayerStates, states.OpponentPlayerStates) = (Slots(), Slots());
            states.IconNames = System.Enum.GetValues(typeof(StateIcons)).Cast<StateIcons>().ToList();
            states.Icons = states.IconNames.Select(x => new Sprite { name = x.ToString() }).ToList();
            (states.StateName, states.IconInfo) = (states.IconNames.Select(x => x.ToString()).ToList(), states.IconNames.Select(x => x + " info").ToList());
        };
        return Battle(backend, cards);
    }

    /// <summary>
    /// A deck of ten, five of each card in turn: however the server shuffles it (from the clock),
    /// the first six cards dealt hold the first card, and the first seven two of each.
    /// </summary>
    static int[] FiveEach(int first, int second) => Enumerable.Range(0, 10).Select(i => i % 2 == 0 ? first : second).ToArray();

    /// <summary>Plays the first hand card of the given card, on the human's turn.</summary>
    static BoardCreature Play(DemoHumanPlayer human, int cardId)
    {
        var view = human.playerHandCards.First(x => x.card.cardId == cardId);
        view.transform.position = human.playerBoard.transform.position;
        view.GetComponent<HandCard>().OnMouseUp();
        return human.playerBoardCards.Single(x => x.card == view.card);
    }

    /// <summary>The human's turn after it played the card and the AI played a creature.</summary>
    static BoardCreature AfterAnAITurn(DemoHumanPlayer human, int cardId)
    {
        UntilMyTurn(human);
        var mine = Play(human, cardId);
        human.gameUI.endTurnButton.OnMouseDown();
        Assert.True(Host.RunUntil(() => !human.isActivePlayer, 5));
        UntilMyTurn(human);
        Host.RunFor(0.5f);
        return mine;
    }

    // I1: "Calm Rage" entering the board runs its entry ability on the server: every creature of
    // the opponent loses 1 life there, and the client shows and applies the same.
    [Fact]
    public void AnEntryAbilityHitsTheOpponentsCreatures()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, 9);
        AfterAnAITurn(human, 9);
        var theirs = human.opponentBoardCards.Single();

        Play(human, 9);
        Host.RunFor(1);

        Assert.Equal(1, theirs.card.namedStats["Life"].effectiveValue);
        Assert.Equal(1, Server(99).namedZones["Board"].cards.Single().namedStats["Life"].effectiveValue);
        Assert.Equal("1", theirs.healthText.text);
        Assert.Empty(Host.Exceptions);
    }

    // I1 on its own card: "Inferno Barrage" (attack 2) doubles its own attack on the server, and
    // the client, which has it on its board before the answer comes, shows the same at once.
    [Fact]
    public void AnEntryAbilityChangesItsOwnCard()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, 15);
        UntilMyTurn(human);

        var barrage = Play(human, 15);
        Assert.Equal(4, Server(1).namedZones["Board"].cards.Single().namedStats["Attack"].effectiveValue);
        Assert.Equal((4, "4"), (barrage.card.namedStats["Attack"].effectiveValue, barrage.attackText.text));
        Assert.Empty(Host.Exceptions);
    }

    // I2: "Fire Fang" (attack 3) attacking decodes its ability codes: the attacked "Fire 1" loses 1
    // life, the attack beyond its life (2) hits the AI, and the human gains 1 mana; then they fight.
    [Fact]
    public void AttackAbilityCodesChangeLifeAttackPlayerAndMana()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, 10);
        var mine = AfterAnAITurn(human, 10);
        var theirs = human.opponentBoardCards.Single();
        int mana = Server(1).namedStats["Mana"].effectiveValue;

        mine.OnMouseDown();
        Object.FindObjectOfType<TargetingArrow>().OnCardSelected(theirs);
        mine.OnMouseUp();
        Host.RunFor(1);
        for (int i = 0; i < 40 && human.manaStat.effectiveValue == mana; i++)
        {
            System.Threading.Thread.Sleep(50); // the client's mana change waits a second of real time
            Host.Step();
        }

        Assert.Equal(2, Server(99).namedStats["Life"].effectiveValue);
        Assert.Equal(2, human.opponentInfo.namedStats["Life"].effectiveValue);
        Assert.Equal(mana + 1, Server(1).namedStats["Mana"].effectiveValue);
        Assert.Equal(mana + 1, human.manaStat.effectiveValue);
        Assert.Equal(1, mine.card.namedStats["Life"].effectiveValue);
        Assert.Empty(Server(99).namedZones["Board"].cards);
        Assert.Empty(Host.Exceptions);
    }

    // I2: "Fire Fang" attacks a "Fire 1" that "Calm Rage" left at 1 life: its ability codes destroy
    // it before the fight, which the server still runs, and Fire Fang takes the strike back (3 → 1)
    // on the client too.
    [Fact]
    public void AnAttackerWhoseAbilityKilledItsTargetTakesTheStrikeBack()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, FiveEach(10, 9));
        var fang = AfterAnAITurn(human, 10);
        var theirs = human.opponentBoardCards.Single();
        Play(human, 9);
        Host.RunFor(1);
        Assert.Equal(1, theirs.card.namedStats["Life"].effectiveValue);

        fang.OnMouseDown();
        Object.FindObjectOfType<TargetingArrow>().OnCardSelected(theirs);
        fang.OnMouseUp();
        Host.RunFor(1);

        var server = Server(1).namedZones["Board"].cards.Single(x => x.instanceId == fang.card.instanceId);
        Assert.Equal((1, 1), (server.namedStats["Life"].effectiveValue, fang.card.namedStats["Life"].effectiveValue));
        Assert.Empty(Server(99).namedZones["Board"].cards);
        Assert.Empty(human.opponentBoardZone.cards);
        Assert.Empty(Host.Exceptions);
    }

    // I3: states put on a creature by the server reach the client: Fear locks it, both show their
    // icons (a debuff and a buff), and the server's removal message takes the icon off again.
    // Darkness takes half its life (2 → 1) on both sides.
    [Fact]
    public void StatesReachTheClientWithTheirIconsAndAreRemoved()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, 0);
        AfterAnAITurn(human, 0);
        var theirs = human.opponentBoardCards.Single().card;
        var (invoker, target) = (Server(1).namedZones["Board"].cards.Single(), Server(99).namedZones["Board"].cards.Single());
        var slot = Object.FindObjectOfType<StateHandler>().OpponentPlayerStates[0];

        target.cardDisadvantageStates.ApplyDisadvantageEffect(invoker, target, CardDisadvantageState.Fear, 100);
        target.cardAdvantageStates.ApplyCardAdvantageState(invoker, target, CardAdvantageState.AttackIncrease);
        Host.RunFor(0.5f);

        Assert.Equal(new[] { CardDisadvantageState.Fear }, theirs.cardDisadvantageStates.disadvantageStatesList);
        Assert.Equal(new[] { CardAdvantageState.AttackIncrease }, theirs.cardAdvantageStates.advantageStates);
        Assert.False(theirs.cardDisadvantageStates.isPlayable || theirs.cardDisadvantageStates.canCounterAttack);
        Assert.Equal((StateIcons.Fear, StateIcons.AttackValIncrease), (slot.DisadvantageStateIcons[0].stateIcon, slot.AdvantageStateIcons[0].stateIcon));

        human.manager.Rpc_RemoveStateEffect(JsonConvert.SerializeObject(new EventData { obj = JsonUtility.ToJson(new RemoveCardStateEffect
        {
            targetPlayer = 99, targetCardID = target.instanceId, DisadvantageStateName = CardDisadvantageState.Fear
        }) }));
        Assert.Equal(StateIcons.None, slot.DisadvantageStateIcons[0].stateIcon);
        Assert.Null(slot.DisadvantageStateIcons[0].stateIconImage.sprite);

        target.cardDisadvantageStates.ApplyDisadvantageEffect(invoker, target, CardDisadvantageState.Darkness, 100);
        Host.RunFor(0.5f);
        Assert.Equal((1, 1), (target.namedStats["Life"].effectiveValue, theirs.namedStats["Life"].effectiveValue));
        Assert.Equal("1", human.opponentBoardCards.Single().healthText.text);
        Assert.Empty(Host.Exceptions);
    }

    // I4: "Dual Spike" (attack 4, life 4) on entering the board runs its Init hook: half its attack
    // goes, half its life comes on top, on the client and on the server, and its ability counts
    // as used.
    [Fact]
    public void AnEntryHookTradesAttackForLife()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, 12);
        UntilMyTurn(human);

        var spike = Play(human, 12);
        Host.Step();

        Assert.Equal((2, 6), (spike.card.namedStats["Attack"].effectiveValue, spike.card.namedStats["Life"].effectiveValue));
        Assert.Equal(("2", "6"), (spike.attackText.text, spike.healthText.text));
        var server = Server(1).namedZones["Board"].cards.Single().namedStats;
        Assert.Equal((2, 6), (server["Attack"].effectiveValue, server["Life"].effectiveValue));
        Assert.True(spike.isAbilityUse);
        Assert.Empty(Host.Exceptions);
    }

    // I4: "Tree 2" fires its creature hook at the start of its owner's turn and again when it
    // attacks: each time its owner's creatures gain 1 attack and 1 life, in the match itself (the
    // server's cards, and so the fight: it takes the 2 attack of the "Fire 1" it attacks there);
    // the ability card "Fire Wall" beside it is no creature and gains nothing.
    [Fact]
    public void CreatureHooksFireAtTurnStartAndOnAttack()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, FiveEach(2, 7));
        human.boardAbilityCardPrefab = Host.Prefab("BoardAbilityCard", go => Host.Fill(go.AddComponent<_BoardAbilityCard>()));
        UntilMyTurn(human);
        var wall = Play(human, 7);
        human.gameUI.endTurnButton.OnMouseDown();
        Assert.True(Host.RunUntil(() => !human.isActivePlayer, 5));
        var tree = AfterAnAITurn(human, 2);
        var stats = tree.card.namedStats;
        var server = Server(1).namedZones["Board"].cards.Single(x => x.instanceId == tree.card.instanceId).namedStats;
        var (attack, life) = (stats["Attack"].effectiveValue, stats["Life"].effectiveValue);
        Assert.Equal((attack, life), (server["Attack"].effectiveValue, server["Life"].effectiveValue));
        Assert.Equal(1, wall.card.namedStats["Life"].effectiveValue);

        tree.OnMouseDown();
        Object.FindObjectOfType<TargetingArrow>().OnCardSelected(human.opponentBoardCards.First());
        tree.OnMouseUp();

        Assert.Equal((attack + 1, life + 1), (stats["Attack"].effectiveValue, stats["Life"].effectiveValue));
        Assert.Equal((attack + 1, life + 1 - 2), (server["Attack"].effectiveValue, server["Life"].effectiveValue));
        Assert.Empty(Host.Exceptions);
    }

    // I5: the ability card "Healing Ground" placed beside a "Fire 1" fires its support ability
    // (the player's creatures gain 1 attack and 1 life), counts its life (2) down at each of its
    // owner's turn ends, on the client and on the server alike, and then goes to the graveyard.
    [Fact]
    public void AnAbilityCardSupportsItsCreaturesAndCountsDown()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, FiveEach(11, 0));
        human.boardAbilityCardPrefab = Host.Prefab("BoardAbilityCard", go => Host.Fill(go.AddComponent<_BoardAbilityCard>()));
        var fire = AfterAnAITurn(human, 0);

        var ground = Play(human, 11);
        Assert.True(Host.RunUntil(() => fire.card.namedStats["Attack"].effectiveValue == 3, 5));
        Assert.Equal(3, fire.card.namedStats["Life"].effectiveValue);
        Assert.True(Host.RunUntil(() => human.CanAct() && human.gameUI.endTurnButton.active, 5));
        human.gameUI.endTurnButton.OnMouseDown();

        Assert.Equal(("1", 1), (ground.healthText.text, ground.card.namedStats["Life"].effectiveValue));

        UntilMyTurn(human);
        Assert.Equal(1, ground.card.namedStats["Life"].effectiveValue);
        Assert.True(Host.RunUntil(() => human.CanAct() && human.gameUI.endTurnButton.active, 5));
        human.gameUI.endTurnButton.OnMouseDown();
        Assert.True(Host.RunUntil(() => ground == null, 5));
        Assert.Contains(ground.card, human.playerInfo.namedZones["Graveyard"].cards);
        Assert.Equal(1, human.playerInfo.gravyardCount);
        Assert.Contains(Server(1).namedZones["Graveyard"].cards, x => x.instanceId == ground.card.instanceId);
        Assert.Empty(Host.Exceptions);
    }

    // I5: the ability card "Fire Wall" (life 3, no ability asset) is played onto the board on both
    // sides; its life counts down at each of its owner's turn ends, and at the third it is spent:
    // in the graveyard on both sides.
    [Fact]
    public void AnAbilityCardIsPlayedAndSpent()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, 7);
        human.boardAbilityCardPrefab = Host.Prefab("BoardAbilityCard", go => Host.Fill(go.AddComponent<_BoardAbilityCard>()));
        UntilMyTurn(human);

        var wall = Play(human, 7);
        Assert.Contains(Server(1).namedZones["Board"].cards, x => x.instanceId == wall.card.instanceId);
        for (int turn = 0; turn < 3; turn++)
        {
            UntilMyTurn(human);
            Assert.True(Host.RunUntil(() => human.CanAct() && human.gameUI.endTurnButton.active, 5));
            human.gameUI.endTurnButton.OnMouseDown();
        }

        Assert.True(Host.RunUntil(() => wall == null, 5));
        foreach (var player in new[] { human.playerInfo, Server(1) })
            Assert.Contains(player.namedZones["Graveyard"].cards, x => x.instanceId == wall.card.instanceId);
        Assert.Empty(Host.Exceptions);
    }

    // I5, I6: a draw effect draws on the server and tells the player, as the turn's draw does:
    // "Water 2" entering the board draws a card, then "Insight" as many as its player's board
    // holds, as far as the hand has room; each time the client's hand holds the server's cards.
    [Fact]
    public void DrawEffectsBringTheServersCardsToTheClientsHand()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, FiveEach(1, 8));
        human.boardAbilityCardPrefab = Host.Prefab("BoardAbilityCard", go => Host.Fill(go.AddComponent<_BoardAbilityCard>()));
        UntilMyTurn(human);
        human.gameUI.endTurnButton.OnMouseDown();
        Assert.True(Host.RunUntil(() => !human.isActivePlayer, 5));
        void SameHands(int count)
        {
            var hand = human.playerInfo.namedZones["Hand"].cards.Select(x => x.instanceId).OrderBy(x => x);
            Assert.Equal(Server(1).namedZones["Hand"].cards.Select(x => x.instanceId).OrderBy(x => x), hand);
            Assert.Equal((count, count), (hand.Count(), human.playerHandCards.Count));
        }

        foreach (var card in new[] { 1, 8 })
        {
            UntilMyTurn(human);
            int hand = human.playerHandCards.Count;
            Play(human, card);
            SameHands(hand);
            human.gameUI.endTurnButton.OnMouseDown();
        }
        Assert.Empty(Host.Exceptions);
    }

    // I4 selection: "Sand Trap" at its owner's turn start waits for a pick; the creature the
    // player then presses (the AI's "Fire 1") loses 1 life on both sides, and the ability counts
    // as used.
    [Fact]
    public void ASelectionAbilityHitsThePickedCreature()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, 14);
        var trap = AfterAnAITurn(human, 14);
        var theirs = human.opponentBoardCards.Single();
        Assert.IsType<TestSelectionCard>(ItemsGenerator.instance.selectingItem);

        theirs.OnMouseDown();

        Assert.Equal((1, "1"), (theirs.card.namedStats["Life"].effectiveValue, theirs.healthText.text));
        Assert.Equal(1, Server(99).namedZones["Board"].cards.Single().namedStats["Life"].effectiveValue);
        Assert.True(trap.isAbilityUse);
        Assert.Contains(theirs.card, VfxHandlerScript.Instance.vfxAffectedCardId);
        Assert.Null(ItemsGenerator.instance.selectingItem);
        Assert.Empty(Host.Exceptions);
    }

    // I4 return to hand: "Iron Boomerang" at its owner's turn start hits the AI's creature (1 life
    // on both sides) and sends its owner's first creature, a "Fire 1" placed before it, back to the
    // hand, on the server too: it can be played again.
    [Fact]
    public void IronBoomerangReturnsItsOwnersCreatureToHand()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, FiveEach(13, 0));
        human.playerBoard.name = "PlayerBoard"; // as the scene names it: the returned card looks for it
        var first = AfterAnAITurn(human, 0);
        first.OnMouseDown();
        Object.FindObjectOfType<TargetingArrow>().OnCardSelected(human.opponentBoardCards.Single());
        first.OnMouseUp();
        Host.RunFor(1.5f);
        var fire = Play(human, 0);
        var boomerang = AfterAnAITurn(human, 13);
        var theirs = human.opponentBoardCards.First();

        Assert.True(fire == null);
        Assert.Same(boomerang, human.playerBoardCards.Single());
        Assert.Contains(fire.card, human.playerInfo.namedZones["Hand"].cards);
        Assert.Contains(human.playerHandCards, x => x.card == fire.card);
        Assert.Contains(theirs.card, VfxHandlerScript.Instance.vfxAffectedCardId);
        Assert.Equal((1, "1"), (theirs.card.namedStats["Life"].effectiveValue, theirs.healthText.text));
        Assert.Equal(1, Server(99).namedZones["Board"].cards.Single(x => x.instanceId == theirs.card.instanceId).namedStats["Life"].effectiveValue);
        Assert.Contains(Server(1).namedZones["Hand"].cards, x => x.instanceId == fire.card.instanceId);

        var back = human.playerHandCards.Single(x => x.card == fire.card);
        back.transform.position = human.playerBoard.transform.position;
        back.GetComponent<HandCard>().OnMouseUp();
        Assert.Contains(Server(1).namedZones["Board"].cards, x => x.instanceId == fire.card.instanceId);
        Assert.Empty(Host.Exceptions);
    }

    // I4 return to a full hand: "Iron Boomerang" alone on its owner's board sends itself back at
    // its owner's turn start while the hand has room; played again, and hit by the AI's creature,
    // it meets a full hand (7) at the next turn start and stays on the board, its life as it was,
    // on the client as on the server.
    [Fact]
    public void IronBoomerangReturnsNoCardToAFullHand()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, FiveEach(13, 0));
        human.playerBoard.name = "PlayerBoard"; // as the scene names it: the returned card looks for it
        var boomerang = AfterAnAITurn(human, 13);
        Assert.True(boomerang == null);
        boomerang = AfterAnAITurn(human, 13);

        var hand = human.playerInfo.namedZones["Hand"].cards;
        var server = Server(1).namedZones["Board"].cards.Single(x => x.instanceId == boomerang.card.instanceId);
        Assert.Equal(7, hand.Count);
        Assert.Equal(hand.Select(x => x.instanceId), Server(1).namedZones["Hand"].cards.Select(x => x.instanceId));
        Assert.Equal(7, human.playerHandCards.Count);
        Assert.Same(boomerang, human.playerBoardCards.Single());
        Assert.Equal((1, 1), (boomerang.card.namedStats["Life"].effectiveValue, server.namedStats["Life"].effectiveValue));
        Assert.Empty(Host.Exceptions);
    }

    // I6, H3: "Metal 3" entering the board takes 1 life from a random creature of the opponent,
    // the same one on the client as on the server: twice among the AI's five "Fire 1", and both
    // boards keep the same creatures with the same life.
    [Fact]
    public void ARandomEntryEffectHitsTheSameCreatureOnBothSides()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, FiveEach(4, 0));
        OnlineMultiplayerManager.currentType = OnlineMultiplayerManager.GameType.GameType1;
        for (int turn = 0; turn < 5; turn++)
        {
            UntilMyTurn(human);
            human.gameUI.endTurnButton.OnMouseDown();
        }
        UntilMyTurn(human);
        Host.RunFor(0.5f);
        var theirs = Server(99).namedZones["Board"].cards;
        Assert.Equal(5, theirs.Count);

        for (int i = 0; i < 2; i++)
        {
            Play(human, 4);
            Host.RunFor(0.5f);
            Assert.Equal(theirs.Select(x => (x.instanceId, x.namedStats["Life"].effectiveValue)), human.opponentBoardCards.Select(x => (x.card.instanceId, x.card.namedStats["Life"].effectiveValue)));
        }
        Assert.Equal(8, theirs.Sum(x => x.namedStats["Life"].effectiveValue));
        Assert.Empty(Host.Exceptions);
    }

    // I4 over a whole match under auto play with "Dual Spike" and "Iron Boomerang": the Boomerangs
    // send creatures back at their owner's turn start until one side is out of life; a creature
    // sent back before its turn came takes no turn from the hand.
    [Fact]
    public void CreatureHooksRunThroughAWholeMatch()
    {
        using var backend = new BackendFixture();
        AbilityBattle(backend, 12, 13);
        new GameObject("Menu").AddComponent<QuitPannel>().Autolay();
        Assert.True(Host.RunUntil(() => GameResultHandler.instance != null && GameResultHandler.instance.gameObject.activeSelf, 300));
        Assert.Empty(Host.Exceptions);
    }

    // The code rules: "B0N" picks no card and "B1N" one, "BxA" all of the area; a neutral ("NE")
    // ability passes every element, another element gives 0 to a card of a different element;
    // SD takes life, RS restores it; mana rises to the ceiling of 10 and no further.
    [Fact]
    public void AbilityCodesDecodeCountsElementsSignsAndTheManaCeiling()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, 10);
        AfterAnAITurn(human, 10);
        var fang = Server(1).namedZones["Board"].cards.Single();
        var board = Server(99).namedZones["Board"].cards;
        int Life() => board.Sum(x => x.namedStats["Life"].effectiveValue);
        int life = Life();
        void Run(string code) => new IDAbility { AbilityID = code }.ParseAbilityID(fang);

        Run("A-RS-SD-NE-B0N-100-01P");
        Assert.Equal(life, Life());
        Run("A-RS-SD-NE-B1A-100-01P");
        Assert.Equal(life - board.Count, Life());
        Run("A-RS-SD-WE-B1A-100-01P");
        Assert.Equal(life - board.Count, Life());
        Run("A-RS-AB-FE-B1N-100-01P");
        Assert.Equal(life - board.Count + 1, Life());

        var mana = Server(1).namedStats["Mana"];
        Run("S-EX-AB-NE-M1N-100-05P");
        Assert.Equal(7, mana.effectiveValue);
        Run("S-EX-AB-NE-M1N-100-05P");
        Assert.Equal(10, mana.effectiveValue);
        Assert.Empty(Host.Exceptions);
    }
    // The shared helpers: UpdateAttack/UpdateLife show the change and apply it (0 does nothing; a
    // debuff beyond the stat shows the stat; a card shows once; a source marks its ability used,
    // none does not); so do the ability card's life, attack-and-life, attack count and player
    // mana helpers, mana up to 10.
    [Fact]
    public void UpdateHelpersShowAndApplyTheirChanges()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, FiveEach(10, 13));
        var mine = AfterAnAITurn(human, 10);
        var theirs = human.opponentBoardCards.Single();
        (mine.name, theirs.name) = ("Mine", "Theirs");
        var ability = ScriptableObject.CreateInstance<CreatureAbilities>();
        var shown = new List<string>();
        Application.LogCallback log = (text, _, _) => { if (text.StartsWith("Buff ") || text.StartsWith("Damage ")) shown.Add(text); };
        Application.logMessageReceived += log;
        var (attack, life) = (theirs.card.namedStats["Attack"], theirs.card.namedStats["Life"]);
        var (a, l) = (attack.effectiveValue, life.effectiveValue);
        VfxHandlerScript.Instance.vfxAffectedCardId.Clear();
        mine.isAbilityUse = false;

        ability.UpdateAttack(0, theirs.card, mine.card);
        Assert.False(mine.isAbilityUse);
        ability.UpdateAttack(-5, theirs.card, mine.card);
        ability.UpdateLife(-1, theirs.card, mine.card);
        Assert.True(mine.isAbilityUse);
        Assert.Equal((0, l - 1), (attack.effectiveValue, life.effectiveValue));
        VfxHandlerScript.Instance.vfxAffectedCardId.Clear();
        mine.isAbilityUse = false;
        ability.UpdateLife(2, mine.card, null);
        Assert.False(mine.isAbilityUse);
        Assert.Equal(new[] { $"Damage {a} on {theirs.name}", $"Buff 2 on {mine.name}" }, shown);

        ability.UpdateAbilityCardLife(1, theirs.card, null);
        ability.UpdateAttackAndLife(2, theirs.card, mine.card, 5);
        Assert.Equal((a, l + 2), (attack.effectiveValue, life.effectiveValue));
        Assert.True(theirs.isAbilityUse);
        var boomerang = Play(human, 13);
        (boomerang.isAttacked, boomerang.isPlayable) = (true, false);
        ability.UpdateNumberofAttack(1, boomerang, null);
        Assert.Equal((2, true), (boomerang.card.namedStats["NumberOfAttacksPerTurn"].effectiveValue, boomerang.isPlayable));
        var canvas = new GameObject("Canvas").transform;
        foreach (var (section, y) in new[] { ("PlayerAvatarSection", -50), ("OpponentAvatarSection", 50) })
            new GameObject("AvatarBackground") { transform = { parent = new GameObject(section) { transform = { parent = canvas } }.transform, position = new Vector3(0, y) } };
        var start = mine.transform.position;
        mine.isAbilityUse = false;
        ability.UpdatePlayerLife(0, human.opponentInfo, mine);
        Host.RunFor(0.2f);
        Assert.True(mine.isAbilityUse && mine.transform.position.y > start.y);
        var mana = Server(1).namedStats["Mana"];
        int before = mana.effectiveValue;
        ability.UpdatePlayerMana(2, Server(1), mine);
        Assert.Equal(before + 2, mana.effectiveValue);
        ability.UpdatePlayerMana(9, Server(1), mine);
        Assert.Equal(10, mana.effectiveValue);
        Application.logMessageReceived -= log;
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>The server's ability message as it reaches the human's client.</summary>
    static void CardUpdate(DemoHumanPlayer human, AbilityData data) =>
        human.manager.Rpc_OnCardUpdate(JsonConvert.SerializeObject(new EventData { obj = JsonUtility.ToJson(data) }));

    // I5: a support card on the attacked side fires its ability as its own card: the AI's support
    // card beside the attacked "Fire 1" (which has no ability) gives its owner 1 mana, and the
    // fight goes on.
    [Fact]
    public void ASupportCardOfTheAttackedSideFiresAsItself()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, 0);
        var mine = AfterAnAITurn(human, 0);
        var theirs = human.opponentBoardCards.Single();
        var ai = Server(99);
        var support = ai.namedZones["Hand"].cards[0];
        support.creatureAbilities = ScriptableObject.CreateInstance<CreatureAbilities>();
        support.creatureAbilities.IDAbilities = new List<IDAbility> { new IDAbility { AbilityID = "S-EX-AB-NE-M1N-100-01P", timeToUseAbilties = TimeToUseAbilties.SupportCard } };
        ai.namedZones["Hand"].cards.Remove(support);
        ai.namedZones["Board"].cards.Insert(0, support);
        int mana = ai.namedStats["Mana"].effectiveValue;

        mine.OnMouseDown();
        Object.FindObjectOfType<TargetingArrow>().OnCardSelected(theirs);
        mine.OnMouseUp();
        Host.RunFor(1);

        Assert.Equal(mana + 1, ai.namedStats["Mana"].effectiveValue);
        Assert.Equal(new[] { support }, ai.namedZones["Board"].cards);
    }

    // I2: an ability message whose invoking card is no longer on the board (destroyed) still
    // applies its values and completes: an attack change on the invoker's side and on the target
    // side, a heal, mana for the target player, and the server hears that the ability is done.
    [Fact]
    public void AnAbilityOfACardGoneFromTheBoardStillAppliesAndCompletes()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, 0);
        var mine = AfterAnAITurn(human, 0);
        var theirs = human.opponentBoardCards.Single();
        int mana = human.manaStat.effectiveValue;
        CCGKit.Server.Instance.canAbility = false;

        CardUpdate(human, new AbilityData { invokerPlayerId = 99, invokerCardInstanceId = 1000, invokerCardsInstanceId = new[] { theirs.card.instanceId }, attackVal = new[] { 1 }, targetMana = 1 });
        Host.RunFor(0.5f);
        CardUpdate(human, new AbilityData { invokerPlayerId = 99, invokerCardInstanceId = 1000, targetCardsInstanceId = new[] { mine.card.instanceId }, attackVal = new[] { -1 }, healVal = new[] { 1 } });
        Host.RunFor(0.5f);

        Assert.Equal((3, 1, 3), (theirs.card.namedStats["Attack"].effectiveValue, mine.card.namedStats["Attack"].effectiveValue, mine.card.namedStats["Life"].effectiveValue));
        Assert.Equal(mana + 1, human.manaStat.effectiveValue);
        Assert.True(CCGKit.Server.Instance.canAbility);
        Assert.Empty(Host.Exceptions);
    }

    // I4: healing stops at the card's original life: "Dual Spike", at 6 life over its 4 after its
    // entry hook, healed by 2 keeps its 6.
    [Fact]
    public void AHealStopsAtTheOriginalLife()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, 12);
        UntilMyTurn(human);
        var spike = Play(human, 12);
        Host.Step();
        int id = spike.card.instanceId;

        CardUpdate(human, new AbilityData { invokerPlayerId = 1, invokerCardInstanceId = id, invokerCardsInstanceId = new[] { id }, healVal = new[] { 2 } });
        Host.RunFor(0.5f);

        Assert.Equal((6, "6"), (spike.card.namedStats["Life"].effectiveValue, spike.healthText.text));
        Assert.Empty(Host.Exceptions);
    }

    // The server's life and buff helpers apply and send what they apply: a heal of two cards
    // passes over the one at full life and heals the other; an "Absolute" -50 takes half the base
    // life (2 → 1), not a heal; a point buff ("AI", +2) adds its value; a player's life change
    // whose roll fails sends 0.
    [Fact]
    public void ServerHelpersApplyAndSendTheirAmounts()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, FiveEach(10, 0));
        var fang = AfterAnAITurn(human, 10);
        var fire = Play(human, 0);
        var theirs = human.opponentBoardCards.Single();
        var board = Server(1).namedZones["Board"].cards;
        var (sFang, sFire) = (board.Single(x => x.instanceId == fang.card.instanceId), board.Single(x => x.instanceId == fire.card.instanceId));
        var ability = sFang.creatureAbilities;
        foreach (var card in new[] { sFang, fang.card })
            card.namedStats["Life"].AddModifier(new Modifier(-1));

        ability.ChangeLifeCards(sFang, Server(1), sFire, 2, Element.Neutral, 100, 1, ValueType.Point);
        Host.RunFor(0.5f);
        Assert.Equal((3, 3), (sFang.namedStats["Life"].effectiveValue, fang.card.namedStats["Life"].effectiveValue));
        Assert.Equal((2, 2), (sFire.namedStats["Life"].effectiveValue, fire.card.namedStats["Life"].effectiveValue));

        ability.ChangeLifeCards(sFang, Server(99), null, 1, Element.Neutral, 100, -50, ValueType.Absolute);
        Host.RunFor(0.5f);
        Assert.Equal((1, 1), (Server(99).namedZones["Board"].cards.Single().namedStats["Life"].effectiveValue, theirs.card.namedStats["Life"].effectiveValue));

        new IDAbility { AbilityID = "S-DS-AI-NE-B1N-100-02P" }.ParseAbilityID(sFang);
        Host.RunFor(0.5f);
        Assert.Equal((5, 5), (sFang.namedStats["Attack"].effectiveValue, fang.card.namedStats["Attack"].effectiveValue));

        int life = Server(99).namedStats["Life"].effectiveValue;
        ability.ChangePlayerHealth(sFang, Server(99), -3, 0);
        Host.RunFor(0.5f);
        Assert.Equal((life, life), (Server(99).namedStats["Life"].effectiveValue, human.opponentInfo.namedStats["Life"].effectiveValue));
        Assert.Empty(Host.Exceptions);
    }

    // The old abilities: Herb Heal heals the missing life up to its value (1 of a gap of 2, then
    // the gap of 1 for a value of 5), and neither it nor Hot Shot reports success when no card
    // qualifies (Herb Heal with every card at full life, Hot Shot with no opponent at or below
    // its threshold).
    [Fact]
    public void OldAbilitiesHealUpToTheGapAndReportWhetherTheyActed()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, 10);
        var fang = AfterAnAITurn(human, 10);
        var theirs = human.opponentBoardCards.Single();
        var life = fang.card.namedStats["Life"];
        life.AddModifier(new Modifier(-2));
        var herb = ScriptableObject.CreateInstance<HerbHeal>();
        (herb.HealValue, herb.cardCount) = (1, 1);
        var own = new List<BoardCreature> { fang };
        var opponents = new List<BoardCreature> { theirs };

        Assert.True(herb.CheckCards(fang, opponents, own));
        Assert.Equal((2, "2"), (life.effectiveValue, fang.healthText.text));
        herb.HealValue = 5;
        Assert.True(herb.CheckCards(fang, opponents, own));
        Assert.Equal(3, life.effectiveValue);
        Assert.False(herb.CheckCards(fang, opponents, own));

        var shot = ScriptableObject.CreateInstance<HotShot>();
        (shot.value, shot.ConstantValue) = (1, 1);
        Assert.False(shot.CheckCards(fang, opponents, own));
        Assert.Equal(2, theirs.card.namedStats["Life"].effectiveValue);
        shot.value = 2;
        Assert.True(shot.CheckCards(fang, opponents, own));
        Assert.Equal(1, theirs.card.namedStats["Life"].effectiveValue);
        Assert.Empty(Host.Exceptions);
    }

    // A double attack picked on the other side finds its caster again each time: after a use
    // by "Fire 1", the next pick credits the unused "Fire Fang" that has the ability.
    [Fact]
    public void DoubleAttackFindsItsCasterAtEachUse()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, FiveEach(10, 0));
        var fang = AfterAnAITurn(human, 10);
        var fire = Play(human, 0);
        var twice = ScriptableObject.CreateInstance<DoubleAttack>();
        (twice.CardName, twice.ConstantValue) = ("Fire Fang", 1);
        (fang.isAbilityUse, fire.isAbilityUse) = (false, false);

        twice.CheckCards(fire, human.opponentBoardCards.ToList());
        ItemsGenerator.instance.selectingItem = null;
        twice.GetSelectedCard(fang);
        Assert.True(fire.isAbilityUse);
        Assert.False(fang.isAbilityUse);

        twice.GetSelectedCard(fire);
        Assert.True(fang.isAbilityUse);
        Assert.Equal(2, fire.card.namedStats["NumberOfAttacksPerTurn"].effectiveValue);
        Assert.Empty(Host.Exceptions);
    }

    // An ability card whose definition has no resource cost (Fire Wall's taken away) is set up on
    // the board all the same: its life shows.
    [Fact]
    public void AnAbilityCardWithoutCostIsSetUpOnTheBoard()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, 7);
        UntilMyTurn(human);
        GameManager.Instance.config.GetCard(7).costs.Clear();
        var wall = Object.Instantiate(Host.Prefab("BoardAbilityCard", go => Host.Fill(go.AddComponent<_BoardAbilityCard>()))).GetComponent<_BoardAbilityCard>();

        wall.PopulateWithInfo(human.playerHandCards[0].card);
        Assert.Equal("3", wall.healthText.text);
        Host.RunFor(0.5f);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>A fusion ability as its asset would hold it, value 1 unless set.</summary>
    static T Fusion<T>(System.Action<T> set) where T : CreatureAbilities
    {
        var ability = ScriptableObject.CreateInstance<T>();
        ability.value = 1;
        set(ability);
        return ability;
    }

    /// <summary>How many cards of the board the invoke changes the stat of.</summary>
    static int Hit(List<RuntimeCard> board, string stat, System.Action invoke)
    {
        var before = board.Select(x => x.namedStats[stat].effectiveValue).ToArray();
        invoke();
        return board.Where((x, i) => x.namedStats[stat].effectiveValue != before[i]).Count();
    }

    // The fusions' target counts stay as their assets hold them: invoked first against the
    // human's empty board (which Ring of Conditions and Extra Support pass over) and Holy Tears'
    // boost among the human's two "Fire 1", each later reaches three of the AI's five creatures.
    [Fact]
    public void FusionTargetCountsHoldAfterSmallerBoards()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, FiveEach(0, 0));
        OnlineMultiplayerManager.currentType = OnlineMultiplayerManager.GameType.GameType1;
        for (int turn = 0; turn < 5; turn++)
        {
            UntilMyTurn(human);
            human.gameUI.endTurnButton.OnMouseDown();
        }
        UntilMyTurn(human);
        Host.RunFor(0.5f);
        var (me, ai) = (Server(1), Server(99));
        var (mine, theirs) = (me.namedZones["Board"].cards, ai.namedZones["Board"].cards);
        Assert.Equal(5, theirs.Count);
        var crystal = Fusion<CrystalChargerFusion>(x => (x.AttackCardCount, x.CardCount) = (3, 0));
        var tears = Fusion<HolyTearsFusion>(x => (x.value, x.DebuffCardCount, x.BuffCardCount, x.DebuffAttackAmount, x.BuffAttackAmount) = (0, 3, 3, 1, 1));
        var ring = Fusion<RingofConditionsFusion>(x => (x.TargetCardNumber, x.ExtraDamageAmount) = (3, 0));
        var wave = Fusion<WaveOfLuckFusion>(x => x.targetNumber = 3);

        foreach (var fusion in new CreatureAbilities[] { crystal, tears, ring, wave, Fusion<ExtraSupportFusion>(x => { }) })
            fusion.CardAbilityInvoke(theirs[0], ai, null, me);
        Play(human, 0);
        Play(human, 0);
        tears.CardAbilityInvoke(mine[0], me, null, me);

        foreach (var fusion in new CreatureAbilities[] { crystal, ring, wave })
            Assert.Equal(3, Hit(theirs, "Life", () => fusion.CardAbilityInvoke(mine[0], me, null, ai)));
        Assert.Equal(3, Hit(theirs, "Attack", () => tears.CardAbilityInvoke(mine[0], me, null, ai)));
        Assert.Equal(3, Hit(theirs, "Attack", () => tears.CardAbilityInvoke(theirs[0], ai, null, me)));
        Host.RunFor(0.5f);
        Assert.Empty(Host.Exceptions);
    }

    // The fusions' amounts go the way their names say: Earth Wave's damage and Holy Tears' attack
    // debuff take 1 from the AI's "Fire 1" (life 2, attack 2) on both sides, Ring of Conditions'
    // extra damage 1 from the human's own, and Smart Shift raises mana by its value, 3.
    [Fact]
    public void FusionAmountsChangeCardsAndManaAsNamed()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, 0);
        AfterAnAITurn(human, 0);
        var theirs = human.opponentBoardCards.Single().card;
        var (me, ai) = (Server(1), Server(99));
        var (mine, target) = (me.namedZones["Board"].cards.Single(), ai.namedZones["Board"].cards.Single());
        var mana = me.namedStats["Mana"].effectiveValue;

        Fusion<EarthWaveFusion>(x => x.DamageAmount = 1).CardAbilityInvoke(mine, me, null, ai);
        Fusion<HolyTearsFusion>(x => (x.value, x.DebuffAttackAmount) = (0, 1)).CardAbilityInvoke(mine, me, null, ai);
        Fusion<RingofConditionsFusion>(x => (x.value, x.ExtraDamageAmount) = (0, 1)).CardAbilityInvoke(mine, me, null, me);
        Fusion<SmartShiftFusion>(x => x.value = 3).CardAbilityInvoke(mine, me, null, ai);
        Host.RunFor(1);

        Assert.Equal((1, 1), (target.namedStats["Life"].effectiveValue, target.namedStats["Attack"].effectiveValue));
        Assert.Equal((1, 1), (theirs.namedStats["Life"].effectiveValue, theirs.namedStats["Attack"].effectiveValue));
        Assert.Equal(1, mine.namedStats["Life"].effectiveValue);
        Assert.Equal(mana + 3, me.namedStats["Mana"].effectiveValue);
        Assert.Empty(Host.Exceptions);
    }

    // Extra Support's delay after its boost holds up no frame: the invoke returns at once.
    [Fact]
    public void ExtraSupportDoesNotBlockTheCaller()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, 0);
        UntilMyTurn(human);
        Play(human, 0);
        var card = Server(1).namedZones["Board"].cards.Single();
        var clock = System.Diagnostics.Stopwatch.StartNew();

        Fusion<ExtraSupportFusion>(x => { }).CardAbilityInvoke(card, Server(1), null, Server(1));

        Assert.InRange(clock.ElapsedMilliseconds, 0, 1000);
        Assert.Equal(3, card.namedStats["Life"].effectiveValue);
        Assert.Empty(Host.Exceptions);
    }

    // I3: "Unusal" put on a creature a second time, before the first is taken off, reaches the
    // client again like any state.
    [Fact]
    public void AStateAppliedTwiceReachesTheClientTwice()
    {
        using var backend = new BackendFixture();
        var human = AbilityBattle(backend, 0);
        UntilMyTurn(human);
        var mine = Play(human, 0);
        var card = Server(1).namedZones["Board"].cards.Single();

        card.cardAdvantageStates.ApplyCardAdvantageState(card, card, CardAdvantageState.Unusal, 2);
        card.cardAdvantageStates.ApplyCardAdvantageState(card, card, CardAdvantageState.Unusal, 2);
        Host.RunFor(0.5f);

        Assert.Equal(new[] { CardAdvantageState.Unusal, CardAdvantageState.Unusal }, mine.card.cardAdvantageStates.advantageStates);
        Assert.Empty(Host.Exceptions);
    }
}
