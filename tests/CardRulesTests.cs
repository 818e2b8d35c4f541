/*
 * These tests cover the card rules core: a configuration read through GameManager, stat modifiers,
 * zones, fights, configured card effects and deck serialization. Config runs Engine.Fresh and then
 * GameManager.Instance.Initialize, and most tests start with it. Player and Game build two players
 * from that configuration, and each player's deck sits in its Deck zone in the given order. Game
 * registers every card with an EffectSolver. Play then moves a card onto the Board through that
 * solver, which is what fires the card's effects, so tests call Play after Game. The Stat and Deck
 * tests build their objects directly and use neither helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CCGKit;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// The CCGKit rules core: configuration, stats, zones, fights, effects and decks (issue 5, job I6).
/// </summary>
public class CardRulesTests
{
    static GameConfiguration Config()
    {
        Engine.Fresh();
        GameManager.Instance.Initialize();
        return GameManager.Instance.config;
    }

    /// <summary>A player built from the configuration as the server registers one, deck in order.</summary>
    static PlayerInfo Player(GameConfiguration config, int netId, params int[] deck)
    {
        // The chained assignments put the same Stat object under its id and its name, so a change
        // made through namedStats also shows through stats. The same holds for zones. A zone with
        // no size limit gets int.MaxValue as its cap.
        var player = new PlayerInfo { netId = netId, nickname = "P" + netId };
        foreach (var stat in config.playerStats)
            player.stats[stat.id] = player.namedStats[stat.name] = new Stat
                { statId = stat.id, name = stat.name, baseValue = stat.baseValue, minValue = stat.minValue, maxValue = stat.maxValue };
        foreach (var zone in config.gameZones)
            player.zones[zone.id] = player.namedZones[zone.name] = new RuntimeZone
                { zoneId = zone.id, name = zone.name, maxCards = zone.hasMaxSize ? zone.maxSize : int.MaxValue };
        foreach (int cardId in deck)
        {
            // Instance ids count up from currentCardInstanceId, so a player's first deck card is
            // 0, the next 1, and so on. The zone test relies on this. Each card gets Clone copies
            // of its definition's stats, not the definition's own objects.
            var card = new RuntimeCard { cardId = cardId, instanceId = player.currentCardInstanceId++, ownerPlayer = player };
            foreach (var stat in config.GetCard(cardId).stats)
                card.stats[stat.statId] = card.namedStats[stat.name] = (Stat)stat.Clone();
            // Cards go in deck order with no shuffle. This is why Water 2's draw in the effects
            // test yields the next listed card.
            player.namedZones["Deck"].cards.Add(card);
        }
        return player;
    }

    /// <summary>
    /// Player 1 becomes the current player and player 2 the opponent. The triggers and destroy
    /// conditions of every card are registered up front, while all cards still sit in the decks.
    /// </summary>
    static (GameState, EffectSolver, PlayerInfo, PlayerInfo) Game(GameConfiguration config, int[] deck1, int[] deck2)
    {
        var state = new GameState();
        state.players.Add(Player(config, 1, deck1));
        state.players.Add(Player(config, 2, deck2));
        state.currentPlayer = state.players[0];
        state.currentOpponent = state.players[1];
        var solver = new EffectSolver(state, 7, false);
        foreach (var player in state.players)
        {
            solver.SetTriggers(player);
            foreach (var card in player.zones.Values.SelectMany(z => z.cards))
            {
                solver.SetDestroyConditions(card);
                solver.SetTriggers(card);
            }
        }
        return (state, solver, state.players[0], state.players[1]);
    }

    static RuntimeCard Play(EffectSolver solver, PlayerInfo player, int cardId, List<int> targetInfo = null)
    {
        // The Deck is searched before the Hand, taking the first card with that id. Because the
        // move starts from the card's current zone name, a card drawn earlier can be played from
        // the hand.
        var card = player.namedZones["Deck"].cards.Concat(player.namedZones["Hand"].cards).First(c => c.cardId == cardId);
        solver.MoveCard(player.netId, card, player.GetZone(card).name, "Board", targetInfo);
        return card;
    }

    [Fact]
    public void ConfigurationLoadsFromResourcesWithItsTypedParts()
    {
        var config = Config();

        Assert.Equal(new[] { "Creature", "Spell", "Ability" }, config.cardTypes.Select(t => t.name));
        Assert.Equal(new[] { "Life", "Mana" }, config.playerStats.Select(s => s.name));
        Assert.Equal(new[] { "Deck", "Hand", "Board", "Graveyard", "Summon" }, config.gameZones.Select(z => z.name));
        Assert.Equal(60, config.properties.turnDuration);
        Assert.Contains(config.properties.gameStartActions, a => a.name == "Shuffle cards");
        // The keyword value's index in the configuration must equal the Keywords enum value.
        Assert.Equal(Keywords.Fire, (Keywords)config.keywords[0].values.FindIndex(v => v.value == "Fire"));

        var metal = config.GetCard(4);
        Assert.Equal("Metal 3", metal.name);
        Assert.Equal(3, ((PayResourceCost)metal.costs.Single()).value);
        Assert.Equal("V3", metal.GetStringProperty("Kind"));
        Assert.Equal(3, metal.GetIntProperty("MaxCopies"));
        Assert.Equal(new[] { 3, 3, 1 }, metal.stats.Select(s => s.effectiveValue));
        Assert.IsType<DecreaseCardStatEffect>(metal.abilities.Single().effect);
        Assert.IsType<StatDestroyCardCondition>(config.cardTypes[0].destroyConditions.Single());
    }

    [Fact]
    public void StatAppliesModifiersWithinItsBoundsAndExpiresTimedOnes()
    {
        var stat = new Stat { baseValue = 5, minValue = 0, maxValue = 10 };
        var changes = new List<(int, int)>();
        stat.onValueChanged += (o, n) => changes.Add((o, n));

        // Worked trace: base 5 plus 3 (for 2 turns) gives 8. Adding -1 (no expiry) gives 7. Adding
        // +20 (for 1 turn) gives 27, clamped to the max of 10. A base of -30 gives -30+3-1+20 =
        // -8, clamped to the min of 0. Each change reports its (old, new) pair.
        stat.AddModifier(new Modifier(3, 2));
        stat.AddModifier(new Modifier(-1));
        Assert.Equal(7, stat.effectiveValue);
        stat.AddModifier(new Modifier(20, 1));
        Assert.Equal(10, stat.effectiveValue);
        stat.baseValue = -30;
        Assert.Equal(0, stat.effectiveValue);
        Assert.Equal(new[] { (5, 8), (8, 7), (7, 10), (10, 0) }, changes);

        stat.baseValue = 5;
        var copy = (Stat)stat.Clone();
        // The first end of turn drops the one-turn +20, giving 5+3-1 = 7. The second drops the +3,
        // giving 4. The clone keeps 10 and carries no handler.
        stat.OnEndTurn();
        Assert.Equal(7, stat.effectiveValue);
        stat.OnEndTurn();
        Assert.Equal(4, stat.effectiveValue);
        Assert.Equal(10, copy.effectiveValue);
        Assert.Null(copy.onValueChanged);
    }

    [Fact]
    public void ZonesMoveCardsByNameRemoveByInstanceAndStopWhenFull()
    {
        var config = Config();
        var (state, solver, me, _) = Game(config, new[] { 0, 0, 0, 0, 0, 0, 0 }, new int[0]);
        var board = me.namedZones["Board"];
        int changed = -1;
        board.onZoneChanged += n => changed = n;

        foreach (var card in me.namedZones["Deck"].cards.ToList())
            solver.MoveCard(1, card, "Deck", "Board");
        Assert.Equal(5, board.numCards);
        Assert.Equal(5, changed);
        Assert.Equal(2, me.namedZones["Deck"].numCards);

        // A new card that only shares an instance id is enough to remove id 2, so removal matches
        // on the instance id.
        board.RemoveCard(new RuntimeCard { instanceId = board.cards[2].instanceId });
        Assert.Equal(new[] { 0, 1, 3, 4 }, board.cards.Select(c => c.instanceId));

        // Adding the same card to the graveyard twice leaves one entry.
        me.zones[3].AddCardGraveyardList(board.cards[0]);
        me.zones[3].AddCardGraveyardList(board.cards[0]);
        Assert.Equal(1, me.namedZones["Graveyard"].numCards);
    }

    [Fact]
    public void CreaturesTradeAttacksAndTheOneAtZeroLifeGoesToTheGraveyard()
    {
        var config = Config();
        var (state, solver, me, foe) = Game(config, new[] { 3 }, new[] { 0 });
        var earth = Play(solver, me, 3);   // 3 attack, 4 life
        var fire = Play(solver, foe, 0);   // 2 attack, 2 life

        // Earth (3 attack, 4 life) and Fire (2 attack, 2 life) hit each other. Earth drops to 4-2
        // = 2. Fire drops to 2-3, held at 0, and leaves its owner's board for the graveyard.
        solver.FightCreature(1, earth, fire);

        Assert.Equal(2, earth.namedStats["Life"].effectiveValue);
        Assert.Equal(0, fire.namedStats["Life"].effectiveValue);
        Assert.Contains(earth, me.namedZones["Board"].cards);
        Assert.Empty(foe.namedZones["Board"].cards);
        Assert.Contains(fire, foe.namedZones["Graveyard"].cards);
    }

    [Fact]
    public void ACreatureAttackingThePlayerTakesItsAttackOffTheirLife()
    {
        var config = Config();
        var (state, solver, me, foe) = Game(config, new[] { 3 }, new int[0]);
        var earth = Play(solver, me, 3);

        // Only the first call changes the foe's life: 20-3 = 17. The call with false and the call
        // with the unknown instance id 99 leave both players' life as it was.
        solver.FightPlayer(1, earth.instanceId, true);
        solver.FightPlayer(1, earth.instanceId, false);
        solver.FightPlayer(1, 99, true);

        Assert.Equal(17, foe.namedStats["Life"].effectiveValue);
        Assert.Equal(20, me.namedStats["Life"].effectiveValue);
    }

    // I6: the configuration's card effects, triggered by the effect solver.
    [Fact]
    public void CardEffectsResolveThroughTheEffectSolver()
    {
        var config = Config();
        // My deck is listed as Water 2, Tree 2, Metal 3, Healing Rain, Meteor, Fire Wall, Insight,
        // then five Fire cards. The foe holds one Earth 3, which starts at 4 life.
        var (state, solver, me, foe) = Game(config, new[] { 1, 2, 4, 5, 6, 7, 8, 0, 0, 0, 0, 0 }, new[] { 3 });
        var foeEarth = Play(solver, foe, 3);

        Play(solver, me, 1);   // Water 2 draws a card
        Assert.Equal(new[] { 2 }, me.namedZones["Hand"].cards.Select(c => c.cardId));

        Play(solver, me, 4);   // Metal 3: -1 life to a random opposing creature
        Assert.Equal(3, foeEarth.namedStats["Life"].effectiveValue);

        Play(solver, me, 5);   // Healing Rain: +3 life to its player
        Play(solver, me, 6);   // Meteor: -2 life to the opponent
        // Both players start at 20: mine is 20+3 and the foe's is 20-2.
        Assert.Equal(23, me.namedStats["Life"].effectiveValue);
        Assert.Equal(18, foe.namedStats["Life"].effectiveValue);

        var tree = Play(solver, me, 2);   // from the hand
        Play(solver, me, 7);   // Fire Wall: Shield to each own creature on the board
        var shield = config.keywords[0].values.FindIndex(v => v.value == "Shield");
        var creatures = me.namedZones["Board"].cards.Where(c => c.cardType.name == "Creature");
        Assert.All(creatures, c => Assert.True(c.HasKeyword(0, shield)));
        Assert.False(foeEarth.HasKeyword(0, shield));

        // My hand is empty once Tree 2 has left it. Ending with board + 1 cards therefore means
        // the count includes Insight itself once it is on the board.
        int board = me.namedZones["Board"].numCards;
        Play(solver, me, 8);   // Insight: draws as many cards as its player has on the board
        Assert.Equal(board + 1, me.namedZones["Hand"].numCards);

        solver.OnTurnStarted();   // Tree 2 grows by 1 attack each turn of its owner
        // Tree 2 moves from 1 attack to 2 after one turn start.
        Assert.Equal(2, tree.namedStats["Attack"].effectiveValue);
    }

    [Fact]
    public void DecksRoundTripBetweenNewtonsoftAndFullSerializer()
    {
        var stored = new StoredDeck(new Deck
        {
            name = "Fire", league = DecksLeague.Gold, cardSerie = CardSerie.MIXDECK, gameMode = "League",
            casualModeType = "Normal", deckSize = 20,
            cards = { new DeckEntry { id = 12, amount = 3, attack = 4, life = 5 }, new DeckEntry { id = 7, amount = 2 } },
        });
        var decks = new List<Deck> { new Deck(stored) };
        var serializer = new FullSerializer.fsSerializer();

        object read = null;
        // The decks go through Newtonsoft JSON, are read and rewritten by FullSerializer, and are
        // then read back by Newtonsoft. So each library must read what the other writes, and both
        // steps must finish without warnings.
        var written = FullSerializer.fsJsonParser.Parse(JsonConvert.SerializeObject(decks));
        serializer.TryDeserialize(written, typeof(List<Deck>), ref read).AssertSuccessWithoutWarnings();
        serializer.TrySerialize(read as List<Deck>, out FullSerializer.fsData data).AssertSuccessWithoutWarnings();
        var deck = JsonConvert.DeserializeObject<List<Deck>>(FullSerializer.fsJsonPrinter.PrettyJson(data)).Single();

        Assert.Equal(("Fire", DecksLeague.Gold, "League", "Normal", 20),
            (deck.name, deck.league, deck.gameMode, deck.casualModeType, deck.deckSize));
        Assert.Equal(new[] { (12, 3, 4, 5), (7, 2, 0, 0) }, deck.cards.Select(e => (e.id, e.amount, e.attack, e.life)));
        // The deck's card count is the sum of its entry amounts: 3 + 2.
        Assert.Equal(5, deck.GetNumCards());

        var card = new Card { id = 12 };
        card.stats.Add(new Stat { name = "Attack", baseValue = 4 });
        deck.cards.Insert(0, new DeckEntry { id = 12, amount = 1, attack = 1, life = 1 });
        // The card has id 12 and 4 Attack. The entry matching both of these (amount 3) leaves the
        // deck. The id-12 entry with attack 1 stays, leaving amounts 1 and 2.
        deck.RemoveCards(card);
        Assert.Equal(new[] { 1, 2 }, deck.cards.Select(e => e.amount));
    }

    // A decrease effect on a card whose definition has no Family or Kind still takes its value:
    // Metal 3 takes 1 life from such an Earth 3.
    [Fact]
    public void ADecreaseEffectResolvesOnACardWithoutFamilyOrKind()
    {
        var config = Config();
        // Family and Kind are removed from Earth 3's definition before Game builds the cards.
        // Metal 3's decrease must still take Earth's life from 4 to 3.
        config.GetCard(3).properties.RemoveAll(p => p.name == "Family" || p.name == "Kind");
        var (state, solver, me, foe) = Game(config, new[] { 4 }, new[] { 3 });
        var foeEarth = Play(solver, foe, 3);

        Play(solver, me, 4);

        Assert.Equal(3, foeEarth.namedStats["Life"].effectiveValue);
    }
}
