using System.Collections.Generic;
using System.Linq;
using CCGKit;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

/// <summary>The battle against the AI (issue 11, jobs H1–H9).</summary>
public class BattleTests : System.IDisposable
{
    /// <summary>The match settings and the seed are static: each test leaves them unset again.</summary>
    public void Dispose()
    {
        Random.InitState(System.Environment.TickCount);
        OnlineMultiplayerManager.currentType = OnlineMultiplayerManager.GameType.GameType1;
        OnlineMultiplayerManager.mode = OnlineMultiplayerManager.GameMode.Casual;
    }

    /// <summary>
    /// A match against the AI started from the toss (MatchTests.Toss, with league life 4): the
    /// player's saved default deck is the given cards, twenty in turn (ten or more are the whole
    /// deck), with which the human registers; by the time the AI comes, which plays the player's
    /// default deck, that is twenty "Fire 1" (cost 1, attack 2, life 2). Returns once both hold
    /// their start and the mulligan time runs.
    /// </summary>
    internal static DemoHumanPlayer Battle(BackendFixture backend, params int[] cards)
    {
        (backend.Server.FreeMatchingTime, backend.Server.LeagueMatchingTime) = (1, 1);
        backend.SignIn();
        GameManager.Instance.Initialize();
        // Both are decks of the current mode in the Trial league, where the home scene leaves the player.
        string mode = OnlineMultiplayerManager.mode.ToString(), type = OnlineMultiplayerManager.casualModeType.ToString();
        var mine = new Deck { gameMode = mode, casualModeType = type, cards = Enumerable.Range(0, cards.Length < 10 ? 20 : cards.Length).Select(i => new DeckEntry { id = cards.Length > 0 ? cards[i % cards.Length] : 0, amount = 1 }).ToList() };
        GameManager.Instance.playerDecks = new List<Deck> { new Deck { gameMode = mode, casualModeType = type, cards = { new DeckEntry { id = 0, amount = 20 } } }, mine };
        PlayerPrefs.SetInt("default_deck", 1);
        OnlineMultiplayerManager.currentType = OnlineMultiplayerManager.GameType.GameType2;
        Host.Load(() => new GameObject("LeagueManager").AddComponent<LeagueManager>());
        LeagueManager.Instance.playerLeagueData = new PlayerLeagueData { currentLeague = new GameLeague { name = GameLeaguesNames.Trial } };
        LeagueManager.Instance.GetUserDetailsAPI_New();
        Assert.True(Host.RunUntil(() => LeagueManager.Instance.getUserDetails != null && LeagueManager.Instance.leagueAiMatchingTime == 1, 10));
        LeagueManager.Instance.getUserDetails.data.league_data.playerHp = 4;
        DemoHumanPlayer human = null;
        MatchTests.Toss(h => human = h).StartMatching();
        Assert.True(Host.RunUntil(() => human?.manager != null, 70));
        PlayerPrefs.SetInt("default_deck", 0);
        Assert.True(Host.RunUntil(() => human.IsGameStarted() && GameUI.Instance.countdown != null, 30));
        return human;
    }

    internal static PlayerInfo Server(int netId) => CCGKit.Server.Instance.gameState.players.Find(x => x.netId == netId);

    /// <summary>Runs the match until the human's turn starts, with its mana and hand in place.</summary>
    internal static void UntilMyTurn(DemoHumanPlayer human) => Assert.True(Host.RunUntil(() => human.isActivePlayer && human.playerHandCards.Count > 0, 60));

    /// <summary>
    /// The human's "Fire 1" on the board, ready to attack, and the AI's in front of it: the human
    /// starts (seeded), plays one, ends the turn, and the AI plays one in its turn.
    /// </summary>
    static (BoardCreature mine, BoardCreature theirs) ReadyCreatures(DemoHumanPlayer human)
    {
        UntilMyTurn(human);
        Assert.Equal(1, Server(1).numTurn);
        PlayFirstCard(human);
        human.gameUI.endTurnButton.OnMouseDown();
        Assert.True(Host.RunUntil(() => !human.isActivePlayer, 5));
        UntilMyTurn(human);
        Host.RunFor(0.5f);
        return (human.playerBoardCards.Single(), human.opponentBoardCards.First());
    }

    internal static void PlayFirstCard(DemoHumanPlayer human)
    {
        var view = human.playerHandCards[0];
        view.transform.position = human.playerBoard.transform.position;
        view.GetComponent<HandCard>().OnMouseUp();
    }

    // H1: a turn gives the player its mana (the league's first mana plus one a turn) and a card,
    // runs the turn timer and enables the end-turn button; pressing it ends the turn.
    [Fact]
    public void TurnsBringManaACardAndEndOnTheButton()
    {
        using var backend = new BackendFixture();
        var human = Battle(backend);
        UntilMyTurn(human);

        Assert.Equal(Server(1).numTurn, human.manaStat.effectiveValue);
        Assert.Equal(human.manaStat.effectiveValue + "/10", human.playerManaBar.manaText.text);
        Assert.Equal(Server(1).namedZones["Hand"].numCards, human.playerHandCards.Count);
        Assert.True(human.playerHandCards.Count >= 6);
        Assert.NotNull(human.gameUI.timer);
        Host.RunFor(2.5f);
        Assert.Equal("58", human.gameUI.turnTimerText.text);
        Assert.True(human.gameUI.endTurnButton.active);

        human.gameUI.endTurnButton.OnMouseDown();
        Assert.False(human.isActivePlayer);
        Assert.False(human.gameUI.endTurnButton.active);
        Assert.Equal(1, CCGKit.Server.Instance.getCurrentIndex());
    }

    // H5: in its turn the AI plays a card it can pay for and ends its turn long before the timer.
    [Fact]
    public void TheAIPlaysItsTurnAndEndsIt()
    {
        using var backend = new BackendFixture();
        var human = Battle(backend);
        UntilMyTurn(human);
        human.gameUI.endTurnButton.OnMouseDown();
        float start = Time.time;
        UntilMyTurn(human);

        Assert.True(Time.time - start < 10);
        Assert.NotEmpty(Server(99).namedZones["Board"].cards);
        Assert.Equal(Server(99).namedZones["Board"].numCards, human.opponentBoardCards.Count);
        Assert.Equal(Server(99).namedStats["Mana"].effectiveValue, human.opponentInfo.namedStats["Mana"].effectiveValue);
    }

    // H2: a hand card dropped on the board is played: it leaves the hand for the board on both
    // sides, and its cost is paid.
    [Fact]
    public void ACardDroppedOnTheBoardIsPlayedAndPaid()
    {
        using var backend = new BackendFixture();
        var human = Battle(backend);
        UntilMyTurn(human);
        int mana = human.manaStat.effectiveValue, hand = human.playerHandCards.Count;

        PlayFirstCard(human);

        Assert.Equal(hand - 1, human.playerHandCards.Count);
        Assert.Single(human.playerBoardCards);
        Assert.Single(Server(1).namedZones["Board"].cards);
        Assert.Equal(mana - 1, human.manaStat.effectiveValue);
        Assert.Equal(mana - 1, Server(1).namedStats["Mana"].effectiveValue);
        Assert.False(human.playerBoardCards[0].isPlayable);
    }

    // Paying costs and who may act: a card is not played without the mana, on a full board or
    // outside the player's turn; it goes back to the hand.
    [Fact]
    public void ACardIsOnlyPlayedInTurnWithManaAndRoom()
    {
        using var backend = new BackendFixture();
        var human = Battle(backend);
        UntilMyTurn(human);
        int hand = human.playerHandCards.Count;

        human.manaStat.baseValue = 0;
        PlayFirstCard(human);
        human.manaStat.baseValue = 5;
        human.boardZone.maxCards = 0;
        PlayFirstCard(human);
        human.boardZone.maxCards = 5;
        human.gameUI.endTurnButton.OnMouseDown();
        PlayFirstCard(human);

        Assert.Equal(hand, human.playerHandCards.Count);
        Assert.Empty(human.playerBoardCards);
        Assert.Empty(Server(1).namedZones["Board"].cards);
    }

    // H3, H8: a creature aims its arrow at an opponent's creature and attacks, and the turn ends at
    // once: each takes the other's attack once, as on the server ("Calm Rage", attack 1, life 3,
    // against "Fire 1", attack 2, life 2: both left at 1). In its turn the AI attacks back, its
    // arrow on the target, and both are destroyed on both sides.
    [Fact]
    public void CreaturesFightAndAreDestroyedAtZeroLife()
    {
        using var backend = new BackendFixture();
        Random.InitState(3);
        var human = Battle(backend, 9);
        var (mine, theirs) = ReadyCreatures(human);
        var (attacker, attacked) = (mine.card, theirs.card);

        mine.OnMouseDown();
        Object.FindObjectOfType<TargetingArrow>().OnCardSelected(theirs);
        mine.OnMouseUp();
        human.gameUI.endTurnButton.OnMouseDown();
        Host.RunFor(1);

        Assert.Equal(new[] { 1, 1 }, new[] { attacker.namedStats["Life"].effectiveValue, attacked.namedStats["Life"].effectiveValue });
        Assert.Equal(1, Server(1).namedZones["Board"].cards.Single().namedStats["Life"].effectiveValue);
        Assert.Null(Object.FindObjectOfType<TargetingArrow>());
        Assert.True(Host.RunUntil(() => Object.FindObjectOfType<OpponentTargetingArrow>() != null, 5));
        Assert.Equal(mine.transform.position, Object.FindObjectOfType<OpponentTargetingArrow>().lineRenderer.GetPosition(1));
        UntilMyTurn(human);
        Assert.True(mine == null && theirs == null);
        Assert.Empty(human.playerBoardCards);
        Assert.Empty(Server(1).namedZones["Board"].cards);
        Assert.Single(Server(1).namedZones["Graveyard"].cards);
    }

    // H4 (the AI's side): the AI attacks the human only as the avatar allows the game type: not in
    // GameType1, and in GameType2 once the human's board is empty.
    [Fact]
    public void TheAIAttacksThePlayerOnlyAsTheGameTypeAllows()
    {
        using var backend = new BackendFixture();
        Random.InitState(3);
        var human = Battle(backend);
        OnlineMultiplayerManager.currentType = OnlineMultiplayerManager.GameType.GameType1;
        for (int turn = 0; turn < 2; turn++)
        {
            UntilMyTurn(human);
            human.gameUI.endTurnButton.OnMouseDown();
        }
        UntilMyTurn(human);
        Assert.Equal(4, Server(1).namedStats["Life"].effectiveValue);

        OnlineMultiplayerManager.currentType = OnlineMultiplayerManager.GameType.GameType2;
        human.gameUI.endTurnButton.OnMouseDown();
        Assert.True(Host.RunUntil(() => human.lifeStat.effectiveValue < 4, 10));
        Assert.Equal(Server(1).namedStats["Life"].effectiveValue, human.lifeStat.effectiveValue);
    }

    // H4: the opponent's avatar takes the arrow only as the game type allows (GameType2: not
    // while the opponent has cards on the board; Player1: always); the attack costs it the
    // creature's attack in life, once a turn.
    [Fact]
    public void ACreatureAttacksTheOpponentItsAvatarAllows()
    {
        using var backend = new BackendFixture();
        Random.InitState(3);
        var human = Battle(backend);
        var (mine, _) = ReadyCreatures(human);
        var avatar = Object.FindObjectsOfType<PlayerAvatar>().Single(x => !x.IsBottom);

        mine.OnMouseDown();
        avatar.OnPlayerColliderEnter();
        mine.OnMouseUp();
        Host.Step();
        Assert.Equal(4, human.opponentInfo.namedStats["Life"].effectiveValue);

        OnlineMultiplayerManager.currentType = OnlineMultiplayerManager.GameType.Player1;
        for (int i = 0; i < 2; i++)
        {
            mine.OnMouseDown();
            avatar.OnPlayerColliderEnter();
            mine.OnMouseUp();
            Host.Step();
        }
        Host.RunFor(0.5f);
        Assert.Equal(2, human.opponentInfo.namedStats["Life"].effectiveValue);
        Assert.Equal(2, Server(99).namedStats["Life"].effectiveValue);
        Assert.Same(human.opponentInfo, avatar.playerInfo);
    }

    // H4, H6: a spell ("Healing Rain", 3 life to its player) resolves as it enters the board, then
    // goes to its owner's graveyard, on the client and the server alike, and its board view (H8)
    // goes with it. In GameType2 its player can then be attacked: the AI's "Fire 1" hits it (4 + 3 - 2).
    [Fact]
    public void ASpellResolvesAndGoesToTheGraveyard()
    {
        using var backend = new BackendFixture();
        Random.InitState(3);
        var human = Battle(backend, 5);
        UntilMyTurn(human);
        human.gameUI.endTurnButton.OnMouseDown();
        UntilMyTurn(human);

        PlayFirstCard(human);

        foreach (var player in new[] { human.playerInfo, Server(1) })
        {
            Assert.Empty(player.namedZones["Board"].cards);
            Assert.Single(player.namedZones["Graveyard"].cards);
            Assert.Equal(7, player.namedStats["Life"].effectiveValue);
        }
        Assert.NotNull(Object.FindObjectOfType<BoardSpell>());
        Host.Step();
        Assert.Null(Object.FindObjectOfType<BoardSpell>());
        human.gameUI.endTurnButton.OnMouseDown();
        UntilMyTurn(human);
        Assert.Equal((5, 5), (human.lifeStat.effectiveValue, Server(1).namedStats["Life"].effectiveValue));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// The player's league record on the backend at a Bronze 1 rating, whose duels are played for
    /// 0.5 fuel.
    /// </summary>
    static void Bronze1()
    {
        var form = new WWWForm();
        foreach (string field in new[] { "seriesId", "rating", "battles", "wins", "loose", "draw", "maxStreak", "rewards" })
            form.AddField(field, field == "rating" ? 1000 : 1);
        var request = UnityEngine.Networking.UnityWebRequest.Post(UserRegisterationManager.currentAPI + "v2/users/update-user-leage-details", form);
        request.SetRequestHeader("Authorization", PlayerPrefs.GetString("LoginToken"));
        request.SendWebRequest();
    }

    /// <summary>The player's duel state on the backend.</summary>
    static GetUserInDuelData Duel() => Newtonsoft.Json.JsonConvert.DeserializeObject<GetUserInDuelResponse>(BackendFixture.Await(
        PlayerRepository.GetUserInDuel(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"), UserStatics.walletAddress))).data;

    // H6: surrendering from the in-game menu ends the match as lost, on the backend too, though
    // both players are human as in player-versus-player: the loser's panel, and no fuel won from
    // the duel of a Bronze 1 player; its button goes back home.
    [Fact]
    public void SurrenderShowsTheLossAndGoesHome()
    {
        using var backend = new BackendFixture();
        OnlineMultiplayerManager.mode = OnlineMultiplayerManager.GameMode.League;
        var human = Battle(backend);
        Bronze1();
        UntilMyTurn(human);
        Server(99).isHuman = true;

        new GameObject("Menu").AddComponent<QuitPannel>().Quit();
        Assert.True(Host.RunUntil(() => GameResultHandler.instance != null && GameResultHandler.instance.fuelAMount.text == "0", 5));

        Assert.False(Duel().in_duel);
        Assert.True(GameResultHandler.instance.LooserPanel.activeSelf);
        Assert.False(GameResultHandler.instance.WinnerPanel.activeSelf);
        Assert.False(human.IsGameStarted());
        Assert.True(LeagueManager.Instance.GameSurrender);
        GameResultHandler.instance.homescene();
        Host.Step();
        Assert.Equal("_Home", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    // H8: the fight animation moves the attacker onto the target, hits, brings it back to its
    // place and drawing order, then completes.
    [Fact]
    public void TheFightAnimationHitsReturnsAndCompletes()
    {
        Engine.Fresh();
        var source = new GameObject("Attacker");
        var order = source.AddComponent<SortingGroup>();
        var target = new GameObject("Target");
        target.transform.position = new Vector3(3, 4, 0);
        var calls = new List<string>();

        CombatAnimation.PlayFightAnimation(source, target, 0.5f, () => calls.Add("hit " + source.transform.position), () => calls.Add("done"));
        Assert.Equal(1, order.sortingOrder);
        Host.RunFor(1);

        Assert.Equal(new[] { "hit " + target.transform.position, "done" }, calls);
        Assert.Equal(Vector3.zero, source.transform.position);
        Assert.Equal(0, order.sortingOrder);
    }

    // H9: the connected time runs from the start of matching until the game starts, when the
    // server tells the player the backend's duel id; the time is reported to the socket.
    [Fact]
    public void TheConnectedTimeIsCountedUntilTheMatch()
    {
        using var backend = new BackendFixture();
        var human = Battle(backend);
        var timer = CountPlayerConnectedTime.instance;
        UntilMyTurn(human);
        Host.RunFor(1);

        Assert.True(Duel() is { in_duel: true } duel && duel.duel_id == OnChainAPiScript.Instance.duelID);
        // The minute of matching, the toss's 16 s before the AI, and the VS.
        Assert.InRange(timer.connectingTime, 76, 120);
        Assert.Equal(timer.connectingTime, SocketHandler.Instance.totalTimer);
        Assert.Equal(new[] { timer.connectingTime }, backend.Server.MatchTimes.Select(x => x.Value));
    }

    // H6, H3: the whole league match against the AI of a Bronze 1 player, played through the
    // handlers with "Fire 1", "Water 2" (its entry draws a card), "Earth 3" and "Metal 3" (its
    // entry takes 1 life from a random creature of the opponent): cards dropped on the board, attacks through the arrow, the
    // end-turn button. After each step of either side the client's boards and hand come to hold
    // what the server's do, until one side is out of life and the result screen shows who won and
    // the fuel won; the duel is over.
    [Fact]
    public void MatchAgainstTheAIRunsToTheResultScreen()
    {
        using var backend = new BackendFixture();
        OnlineMultiplayerManager.mode = OnlineMultiplayerManager.GameMode.League;
        Random.InitState(3);
        var human = Battle(backend, 0, 1, 3, 4);
        Bronze1();
        OnlineMultiplayerManager.Instance.demoAiPlayer.thinkTime = 1.5f; // each AI step settles before the next
        var avatar = Object.FindObjectsOfType<PlayerAvatar>().Single(x => !x.IsBottom);
        bool Ended() => GameResultHandler.instance != null && GameResultHandler.instance.fuelAMount.text != "";
        string Cards(IEnumerable<RuntimeCard> cards) => string.Join(",", cards.Select(x => $"{x.instanceId}:{x.namedStats["Attack"].effectiveValue}/{x.namedStats["Life"].effectiveValue}"));
        string Held() => $"{Cards(Server(1).namedZones["Board"].cards)} {Cards(Server(99).namedZones["Board"].cards)} {Cards(Server(1).namedZones["Hand"].cards)} {Server(99).namedZones["Hand"].numCards}";
        string Shown() => $"{Cards(human.playerBoardCards.Select(x => x.card))} {Cards(human.opponentBoardCards.Select(x => x.card))} {Cards(human.playerHandCards.Select(x => x.card))} {human.opponentHandSize}";
        void InStep() => Assert.True(Host.RunUntil(() => Shown() == Held(), 1), Shown() + " | " + Held());

        for (int turn = 0; turn < 30 && !Ended(); turn++)
        {
            Assert.True(Host.RunUntil(() => Ended() || human.CanAct(), 90));
            InStep();
            foreach (var view in human.playerHandCards.ToList().Where(x => human.CanAct() && x.CanBePlayed(human)))
            {
                view.transform.position = human.playerBoard.transform.position;
                view.GetComponent<HandCard>().OnMouseUp();
                InStep();
            }
            foreach (var mine in human.playerBoardCards.ToList().Where(x => human.CanAct() && x != null && x.isPlayable))
            {
                mine.OnMouseDown();
                if (human.opponentBoardCards.Count > 0) Object.FindObjectOfType<TargetingArrow>().OnCardSelected(human.opponentBoardCards[0]);
                else avatar.OnPlayerColliderEnter();
                mine.OnMouseUp();
                Host.RunFor(0.5f);
                InStep();
            }
            if (!human.CanAct()) continue;
            human.gameUI.endTurnButton.OnMouseDown();
            for (string seen = Held(); !Ended() && !human.isActivePlayer; Host.Step())
                if (Held() != seen)
                {
                    InStep();
                    seen = Held();
                }
        }

        Assert.True(Host.RunUntil(Ended, 5));
        bool won = human.opponentInfo.namedStats["Life"].effectiveValue <= 0;
        Assert.True(won || human.lifeStat.effectiveValue <= 0);
        Assert.Equal(won, GameResultHandler.instance.WinnerPanel.activeSelf);
        Assert.Equal(!won, GameResultHandler.instance.LooserPanel.activeSelf);
        Assert.Equal(won ? "0.5" : "0", GameResultHandler.instance.fuelAMount.text);
        Assert.False(Duel().in_duel);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>A serialized field the scene set, read back.</summary>
    static T Field<T>(object target, string name)
    {
        for (var type = target.GetType(); ; type = type.BaseType)
            if (type.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance) is { } field)
                return (T)field.GetValue(target);
    }

    // H8: the battle shows both chosen avatars, a drawn card's face ("Fire Wall", an ability card:
    // picture, name, cost, life, pulsing glow), and a state icon's popup (name, info, the
    // language's font) that closes after 6 s; a cleared icon opens none.
    [Fact]
    public void TheBoardShowsAvatarsCardFacesAndStatePopups()
    {
        using var backend = new BackendFixture();
        var avatars = Scenes.Avatars();
        GameSceneManager avatarsShown = null;
        Host.Load(() =>
        {
            var chosen = new GameObject("AvatarManager").AddComponent<AvatarManager>();
            (chosen.avatarItemsListObject, chosen.avatarIndex, chosen.opponentAvatarIndex) = (avatars, 2, 5);
        });
        Host.SceneBuilders["_Game"] = () => avatarsShown = Host.Fill(new GameObject("GameSceneManager").AddComponent<GameSceneManager>());
        var human = Battle(backend, 7);
        human.creatureCardViewPrefab = Host.Prefab("AbilityHandCard", go => { Host.Fill(go.AddComponent<_AbilityCardView>()); go.AddComponent<BoxCollider2D>(); });
        GameUI.Instance.cardInfoPopupPrefab = Host.Prefab("CardInfoPopup", go =>
        {
            var info = go.AddComponent<AdditionalCardInfoPopupManager>();
            (info.nameText, info.bodyText) = (new GameObject("Name").AddComponent<TextMeshProUGUI>(), new GameObject("Body").AddComponent<TextMeshProUGUI>());
            Host.Fill(info);
        });
        UntilMyTurn(human);
        Host.RunFor(0.5f);

        Assert.Equal(avatars.avatarItems[2].avatarImageFull, avatarsShown.vsAvatar.sprite);
        Assert.Equal(avatars.avatarItems[5].avatarImageFull, avatarsShown.opponentVsAvatar.sprite);
        var face = (_AbilityCardView)human.playerHandCards[0];
        Assert.Equal("FireWall", Field<SpriteRenderer>(face, "pictureSprite").sprite.name);
        Assert.Equal("Fire Wall", Field<TextMeshPro>(face, "nameText").text);
        Assert.Equal(face.manaCost.ToString(), Field<TextMeshPro>(face, "costText").text);
        Assert.Equal(face.card.namedStats["Life"].effectiveValue.ToString(), Field<TextMeshPro>(face, "defenseText").text);
        Assert.True(face.glowSprite.transform.localScale.x > 1);

        var icon = new GameObject("Icon").AddComponent<StateIconPopup>();
        icon.SetStateInfo("Burn", "Burn info");
        icon.OnMouseDown();
        var popup = GameUI.Instance.GetComponentInChildren<AdditionalCardInfoPopupManager>();
        Host.Step();
        Assert.Equal(new[] { "Burn", "Burn info" }, new[] { popup.nameText.text, popup.bodyText.text });
        Assert.Same(popup.englishFont, popup.nameText.font);
        Host.RunFor(6);
        Assert.True(popup == null);
        icon.RemoveStateInfo();
        icon.OnMouseDown();
        Assert.Null(GameUI.Instance.GetComponentInChildren<AdditionalCardInfoPopupManager>());
    }

    // H8: in Player1 the AI attacks the human, its arrow on the human's avatar while the attack
    // plays.
    [Fact]
    public void TheOpponentArrowFollowsItsTarget()
    {
        using var backend = new BackendFixture();
        Random.InitState(3);
        var human = Battle(backend, 5);
        OnlineMultiplayerManager.currentType = OnlineMultiplayerManager.GameType.Player1;
        UntilMyTurn(human);
        human.gameUI.endTurnButton.OnMouseDown();
        UntilMyTurn(human);

        human.gameUI.endTurnButton.OnMouseDown();
        Assert.True(Host.RunUntil(() => Object.FindObjectOfType<OpponentTargetingArrow>() != null, 5));

        var arrow = Object.FindObjectOfType<OpponentTargetingArrow>();
        var avatar = Object.FindObjectsOfType<PlayerAvatar>().Single(x => x.IsBottom).transform.position;
        Assert.Equal(avatar, arrow.lineRenderer.GetPosition(1));
        Host.RunFor(1);
        Assert.True(arrow == null);
    }

    // G4 (the other player's side): its mulligan selection lights the card it names and no other.
    [Fact]
    public void TheOpponentsMulliganSelectionLightsItsCard()
    {
        using var backend = new BackendFixture();
        var human = Battle(backend);
        var cards = Enumerable.Range(0, 2).Select(i => Host.Fill(new GameObject("Mulligan" + i).AddComponent<MuliganCard>())).ToList();
        (cards[0].playerid, cards[0].position, cards[1].playerid, cards[1].position) = (2, 1, 2, 0);
        cards.ForEach(x => x.selectedImage.enabled = false);

        human.manager.Rpc_OnSelectCards(JsonUtility.ToJson(new EventData { obj = JsonUtility.ToJson(new CardSelectedMessage { netid = 2, cardId = 1, isSelected = true }) }));

        Assert.True(cards[0].IsClicked && cards[0].selectedImage.enabled);
        Assert.False(cards[1].IsClicked || cards[1].selectedImage.enabled);
    }

    /// <summary>The result screen as the match scene holds it, kept from starting: its panels' texts.</summary>
    static GameResultHandler Result()
    {
        var go = new GameObject("Result");
        go.SetActive(false);
        var result = Host.Fill(go.AddComponent<GameResultHandler>());
        foreach (var field in typeof(GameResultHandler).GetFields().Where(f => f.FieldType == typeof(TextMeshProUGUI[])))
            field.SetValue(result, new[] { new GameObject(field.Name).AddComponent<TextMeshProUGUI>() });
        return result;
    }

    // H6: the result screen reads the server's dot-decimal fuel and xeta alike in a language
    // that writes a decimal comma.
    [Fact]
    public void TheResultScreenReadsTheServersFuelInAnyLanguage()
    {
        using var backend = new BackendFixture();
        backend.SignIn();
        backend.Server.SetFuel(UserStatics.walletAddress, 12.5);
        Host.Load(() => new GameObject("LeagueManager").AddComponent<LeagueManager>());
        LeagueManager.Instance.GetUserDetailsAPI_New();
        Assert.True(Host.RunUntil(() => LeagueManager.Instance.getUserDetails != null, 5));
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            var result = Result();
            result.setdata("0", "0", "0", "1000", "0", "", "Trial");
            Assert.Equal(("12", "0"), (result.fuelText[0].text, result.xetaText[0].text));
        }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
    }

    // H6: while the duel's end details cannot be had, the result screen asks again each second,
    // ten times, and then stops.
    [Fact]
    public void TheFuelWonIsAskedForAgainAtAPauseAFewTimes()
    {
        Engine.Fresh();
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        string api = $"http://127.0.0.1:{((System.Net.IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        var server = new System.Net.HttpListener();
        server.Prefixes.Add(api);
        server.Start();
        int asked = 0;
        System.Threading.Tasks.Task.Run(async () =>
        {
            try
            {
                while (server.IsListening)
                {
                    var call = await server.GetContextAsync();
                    System.Threading.Interlocked.Increment(ref asked);
                    call.Response.StatusCode = 503;
                    call.Response.Close();
                }
            }
            catch (System.Exception) { }
        });
        System.Environment.SetEnvironmentVariable("GAME_API_URL", api + "api/");
        try
        {
            var result = Result();
            result.StartCoroutine(result.GetWinnerFuelAmount(7));
            Host.RunFor(2.5f);
            Assert.InRange(asked, 2, 3);
            Host.RunFor(15);
            Assert.Equal(11, asked);
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("GAME_API_URL", null);
            server.Close();
        }
    }
}
