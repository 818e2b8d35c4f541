using System;
using System.Collections.Generic;
using System.Linq;
using CCGKit;
using Fusion;
using Fusion.Sample.DedicatedServer;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MatchTests
{
    /// <summary>
    /// The home scene's toss object with the persistent match managers (the client with its runner,
    /// scene loader and player object, the AI prefab, the connected-time counter), and the match scene as the builder of
    /// "_Game", after any builder already set there; `found` gets the match scene's local player.
    /// </summary>
    internal static MatchPlayers Toss(Action<DemoHumanPlayer> found)
    {
        Host.SceneBuilders.TryGetValue("_Game", out Action extra);
        Host.SceneBuilders["_Game"] = () => { found(GameScene()); extra?.Invoke(); };
        MatchPlayers matching = null;
        Host.Load(() =>
        {
            new GameObject("OnlineMultiplayerManager").AddComponent<OnlineMultiplayerManager>().aiplayer = Host.Prefab("AIPlayer", go => go.AddComponent<DemoAIPlayer>().thinkTime = 0.5f);
            new GameObject("PhotonNetworkManager").AddComponent<PhotonNetworkManager>();
            new GameObject("OnChainAPiScript").AddComponent<OnChainAPiScript>();
            new GameObject("CountPlayerConnectedTime").AddComponent<CountPlayerConnectedTime>();
            new GameObject("NetworkSceneManager").AddComponent<NetworkSceneManagerDefault>();
            var client = new GameObject("ClientManager").AddComponent<ClientManager>();
            client.runnerPrefab = Host.Prefab("Runner", go => go.AddComponent<NetworkRunner>()).GetComponent<NetworkRunner>();
            client.playerPrefab = Host.Prefab("Player", go => { go.AddComponent<NetworkObject>(); go.AddComponent<ServerRpcManager>(); }).GetComponent<ServerRpcManager>();
            Host.Fill(new GameObject("Toss").AddComponent<TossSceneManager>()).lobbyScene = new GameObject("Lobby").AddComponent<LobbyScene>();
            matching = Host.Fill(new GameObject("Matching").AddComponent<MatchPlayers>());
        });
        return matching;
    }

    /// <summary>
    /// What the match scene holds: the game server and its registry, the toss splash with its VS
    /// and cut scene, the mulligan panel (hidden, 15 s to choose) with its card prefab, the battle
    /// UI with its end-turn button and result panel, both avatars, and the local player with its
    /// card, spell and arrow prefabs, board areas and mana bar.
    /// </summary>
    static DemoHumanPlayer GameScene()
    {
        var arrow = Host.Prefab("Arrow", go => Host.Fill(go.AddComponent<TargetingArrow>()));
        new GameObject("Server").AddComponent<Server>();
        new GameObject("ServerRunnerManager").AddComponent<ServerRunnerManager>();
        new GameObject("BaseScene").AddComponent<BaseScene>();
        new GameObject("ItemsGenerator").AddComponent<ItemsGenerator>();
        new GameObject("VfxHandlerScript").AddComponent<VfxHandlerScript>();
        new GameObject("Dots").AddComponent<loadingDotsAnimation>();
        var ui = Host.Fill(new GameObject("GameUI").AddComponent<GameUI>());
        ui.countdownSeconds = 15;
        ui.endTurnButton = new GameObject("EndTurn").AddComponent<EndTurnButton>();
        ui.endTurnButton.gameObject.AddComponent<Button>();
        new GameObject("Clip").transform.SetParent(ui.cutSceneVideo.transform);
        new GameObject("Player").AddComponent<UnityEngine.Video.VideoPlayer>().transform.SetParent(ui.cutSceneVideo.transform);
        ui.sky.AddComponent<MeshRenderer>();
        (ui.cutSceneVideos, ui.cubeMapMaterials, ui.cubeMapPos) = (new UnityEngine.Video.VideoClip[1], new Material[1], new[] { new GameObject("Pos").transform });
        var toss = Host.Fill(new GameObject("SplachToss").AddComponent<SplashTossController>());
        toss.vsAnimList = new List<Sprite> { new Sprite() };
        var mulligan = Host.Fill(new GameObject("Mulligan").AddComponent<MuliganController>());
        (mulligan.TossObject, ui.mulliganpannel, toss.CardChange) = (toss.gameObject, mulligan.gameObject, mulligan.gameObject);
        mulligan.gameObject.SetActive(false);
        mulligan.playerMulliganCardParent = Enumerable.Range(0, 5).Select(i => new GameObject("Own" + i)).ToList();
        mulligan.opponentMulliganCardParent = Enumerable.Range(0, 5).Select(i => new GameObject("Opponent" + i)).ToList();
        (mulligan.muliganPlayers, mulligan.PlayermuliganCards, mulligan.OpponentmuliganCards) = (new List<MuliganPlayer>(), new List<MuliganCard>(), new List<MuliganCard>());
        mulligan.CardPrefab = Host.Prefab("MulliganCard", go =>
        {
            go.AddComponent<BoxCollider2D>();
            foreach (string icon in new[] { "AttackIcon", "HealthIcon", "CostIcon" }) new GameObject(icon).transform.SetParent(go.transform);
            Host.Fill(go.AddComponent<MuliganCard>()).boxcollider = go.GetComponent<BoxCollider2D>();
        });
        var result = Host.Fill(new GameObject("Result").AddComponent<GameResultHandler>());
        foreach (var field in typeof(GameResultHandler).GetFields().Where(f => f.FieldType == typeof(TextMeshProUGUI[])))
            field.SetValue(result, new[] { new GameObject(field.Name).AddComponent<TextMeshProUGUI>() });
        result.gameObject.SetActive(false);
        foreach (bool bottom in new[] { true, false })
            new GameObject(bottom ? "PlayerAvatar" : "OpponentAvatar").AddComponent<PlayerAvatar>().IsBottom = bottom;
        var human = new GameObject("Player").AddComponent<DemoHumanPlayer>();
        human.creatureCardViewPrefab = Host.Prefab("HandCard", go => { Host.Fill(go.AddComponent<CardView>()); go.AddComponent<BoxCollider2D>(); });
        human.boardCreaturePrefab = Host.Prefab("BoardCreature", go => { Host.Fill(go.AddComponent<BoardCreature>()).targetingArrowPrefab = arrow; go.AddComponent<SortingGroup>(); });
        human.opponentCardPrefab = Host.Prefab("CardBack", go => { });
        human.boardSpellPrefab = Host.Prefab("BoardSpell", go => { go.AddComponent<BoxCollider2D>(); go.AddComponent<BoardSpell>(); });
        human.opponentTargetingArrowPrefab = Host.Prefab("OpponentTargetingArrow", go => Host.Fill(go.AddComponent<OpponentTargetingArrow>()));
        Host.Fill(human);
        human.playerBoard.AddComponent<BoxCollider2D>().size = new Vector2(10, 2);
        human.playerManaBar = new GameObject("ManaBar").AddComponent<PlayerManaBar>();
        human.playerManaBar.manaText = new GameObject("ManaText").AddComponent<TextMeshPro>();
        human.playerManaBar.manaIcons = new List<GameObject>();
        ui.endTurnButton.player = human;
        return human;
    }

    /// <summary>The sent messages of the type, known by a field only it has.</summary>
    static List<T> Sent<T>(string field) => GameEventManager.EventlistP1.Select(e => e.obj).Where(o => o.Contains("\"" + field + "\""))
        .Select(JsonUtility.FromJson<T>).ToList();

    static PlayerInfo Player(int netId) => Server.Instance.gameState.players.Find(x => x.netId == netId);

    static string Message(object msg) => JsonConvert.SerializeObject(new EventData { obj = JsonUtility.ToJson(msg) });

    // G1–G4, from the toss of the home play gate: the toss copies the league values and starts the
    // client as host; the league option shows the player's league; the play button's matching
    // counts down and, with no second player, lets the match scene load, where the local player's
    // object reports the league and registers the default deck. The splash closes the room after
    // 16 s and brings in the AI, which registers too; the start reaches both sides and the VS shows
    // both names. The mulligan shows both starting hands: a tapped card is swapped on the server
    // at OK, the real start closes the panel, the battlefield shows and the first turn begins.
    [Fact]
    public void TheMatchStartsFromTheTossAgainstTheAI()
    {
        using var backend = new BackendFixture();
        backend.Server.FreeMatchingTime = 1;
        backend.SignIn();
        GameEventManager.EventlistP1.Clear();
        GameManager.Instance.Initialize();
        GameManager.Instance.playerDecks = new List<Deck> { new Deck { cards = Enumerable.Range(0, 9).Select(i => new DeckEntry { id = i, amount = 2 }).ToList() } };
        PlayerPrefs.SetString("player_name", "Me");
        OnlineMultiplayerManager.mode = OnlineMultiplayerManager.GameMode.Casual;
        Host.Load(() => new GameObject("LeagueManager").AddComponent<LeagueManager>());
        LeagueManager.Instance.playerLeagueData = new PlayerLeagueData { currentLeague = new GameLeague { name = GameLeaguesNames.Bronze1 } };
        LeagueManager.Instance.GetUserDetailsAPI_New();
        Assert.True(Host.RunUntil(() => LeagueManager.Instance.casualMatchingTime == 1 && LeagueManager.Instance.getUserDetails?.data != null, 10));
        DemoHumanPlayer human = null;
        MatchPlayers matching = Toss(h => human = h);
        casualMatchingOptionsUIController options = null;
        Host.Load(() =>
        {
            options = new GameObject("Options").AddComponent<casualMatchingOptionsUIController>();
            options.allButtonSelectedImages = Enumerable.Range(0, 6).Select(i => new GameObject("League" + i)).ToList();
        });
        Host.RunFor(0.1f);

        NetworkRunner runner = ClientManager.Singleton._instanceRunner;
        Assert.True(runner.IsServer);
        Assert.Equal(LeagueManager.Instance.getUserDetails.data.league_data.playerHp, GameManager.Instance.UserLeagues.hp);
        Assert.Equal(new[] { false, true, false, false, false, false }, options.allButtonSelectedImages.Select(x => x.activeSelf));
        matching.StartMatching();
        Host.RunFor(1.05f);
        Assert.Equal(("MATCHING", "00:59"), (matching.PlayButtonHeading.text, matching.buttonText.text));
        Assert.True(Host.RunUntil(() => human?.manager != null, 60));
        Host.Step();
        Assert.Equal("_Game", SceneManager.GetActiveScene().name);
        Assert.False(ClientManager.Singleton.StartPVP);
        Assert.Equal("", runner.SessionInfo.Properties["League"].PropertyValue);
        Assert.Equal(new[] { 1 }, Server.Instance.gameState.players.Select(x => x.netId));

        Host.RunFor(15.5f);
        Assert.True(runner.SessionInfo.IsOpen);
        Host.RunFor(1);
        Assert.False(runner.SessionInfo.IsOpen || runner.SessionInfo.IsVisible);
        Assert.Equal(1, runner.SessionInfo.Properties["Maxplayers"].PropertyValue);
        Assert.True(PhotonNetworkManager.Instance.AI);
        Host.RunFor(1.3f);
        Assert.Equal(new[] { 1, 99 }, Server.Instance.gameState.players.Select(x => x.netId));
        Assert.Same(human.manager, ServerRunnerManager.Instance.Objects[99]);
        Assert.True(human.IsGameStarted());
        Assert.Equal(new[] { 1, 99 }, Sent<StartGameMessage>("startgame").Select(x => x.recipientNetId));
        var duel = JsonConvert.DeserializeObject<GetUserInDuelResponse>(BackendFixture.Await(PlayerRepository.GetUserInDuel(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"), UserStatics.walletAddress)));
        Assert.True(duel.data.in_duel);
        SplashTossController toss = SplashTossController.Singleton;
        Host.RunFor(6);
        Assert.Equal(("Me", "AI", "100%"), (toss.CurrentPlayerText.text, toss.OpponentPlayerText.text, toss.sliderValueText.text));
        Assert.True(toss.vsLogo.activeSelf);

        MuliganController mulligan = GameUI.Instance.mulliganpannel.GetComponent<MuliganController>();
        Assert.True(Host.RunUntil(() => mulligan.PlayermuliganCards.Count == 5 && mulligan.OpponentmuliganCards.Count == 5, 5));
        Assert.False(toss.gameObject.activeSelf);
        List<RuntimeCard> deck = Player(1).namedZones["Deck"].cards;
        RuntimeCard marked = deck[0];
        MuliganCard first = mulligan.PlayermuliganCards.Find(x => x.position == 0);
        first.OnMouseDown();
        mulligan.OkButton();
        Assert.True(first.IsClicked);
        Assert.True(deck.IndexOf(marked) > 5);
        Assert.Equal(1, Server.Instance.muliganCounter);

        Assert.True(Host.RunUntil(() => !mulligan.gameObject.activeSelf, 15));
        Assert.True(GameUI.Instance.BattleField.activeSelf);
        Assert.Equal((5, 5), (Player(1).namedZones["Hand"].numCards, Player(99).namedZones["Hand"].numCards));
        Assert.DoesNotContain(marked, Player(1).namedZones["Hand"].cards);
        Assert.True(Host.RunUntil(() => Server.Instance.gameState.currentPlayer.namedStats["Mana"].effectiveValue == 1, 4));
        Assert.Equal(6, Server.Instance.gameState.currentPlayer.namedZones["Hand"].numCards);
        Assert.Empty(Host.Exceptions);
    }

    // G2: cancel on the toss splash goes back home, without the AI.
    [Fact]
    public void CancelOnTheSplashGoesHome()
    {
        using var backend = new BackendFixture();
        backend.Server.FreeMatchingTime = 1;
        OnlineMultiplayerManager.mode = OnlineMultiplayerManager.GameMode.Casual;
        backend.SignIn();
        GameManager.Instance.Initialize();
        GameManager.Instance.playerDecks = new List<Deck> { new Deck { cards = { new DeckEntry { id = 0, amount = 20 } } } };
        Host.Load(() => new GameObject("LeagueManager").AddComponent<LeagueManager>());
        LeagueManager.Instance.GetUserDetailsAPI_New();
        Assert.True(Host.RunUntil(() => LeagueManager.Instance.casualMatchingTime == 1 && LeagueManager.Instance.getUserDetails?.data != null, 10));
        DemoHumanPlayer human = null;
        Toss(h => human = h).StartMatching();
        Assert.True(Host.RunUntil(() => human?.manager != null, 70));
        Host.RunFor(17);
        Assert.NotNull(OnlineMultiplayerManager.Instance.demoAiPlayer);

        SplashTossController.Singleton.OnCancelButtonClick();
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "_Home", 2));
        Assert.False(PhotonNetworkManager.Instance.AI);
        Assert.Null(Object.FindObjectOfType<DemoAIPlayer>());
    }

    // The server's turns: the first turn gives its player the league's mana and a card, a stop
    // turn hands the turn over, the next turn of the same player adds mana, and a turn that runs
    // out of time ends by itself.
    [Fact]
    public void TurnsDealManaAndCardsAndSwitchOnStopTurnOrTimeout()
    {
        using var backend = new BackendFixture();
        GameEventManager.EventlistP1.Clear();
        ServerRpcManager manager = BattleTests.Battle(backend).manager;
        GameState state = Server.Instance.gameState;
        Assert.True(Host.RunUntil(() => state.currentPlayer.namedStats["Mana"].effectiveValue == 1, 30));

        PlayerInfo first = state.currentPlayer, second = state.currentOpponent;
        Assert.Equal(new[] { false, false, true, true }, Sent<StartGameMessage>("startgame").Select(x => x.startgame));
        Assert.Equal((6, 5), (first.namedZones["Hand"].numCards, second.namedZones["Hand"].numCards));

        manager.OnStopTurn(Message(new StopTurnMessage { recipientNetId = 1 }));
        Host.Step();
        Assert.Same(second, state.currentPlayer);
        Assert.Equal((1, 6), (second.namedStats["Mana"].effectiveValue, second.namedZones["Hand"].numCards));

        manager.OnStopTurn(Message(new StopTurnMessage { recipientNetId = 1 }));
        Host.Step();
        Assert.Same(first, state.currentPlayer);
        Assert.Equal((2, 7), (first.namedStats["Mana"].effectiveValue, first.namedZones["Hand"].numCards));
        // The turn number grows when the turn order wraps back to the first registered player.
        int[] turns = state.players.IndexOf(first) == 0 ? new[] { 1, 1, 2 } : new[] { 1, 2, 2 };
        Assert.Equal(turns, Sent<StartTurnMessage>("turn").Where(x => x.isRecipientTheActivePlayer).Select(x => x.turn));

        Host.RunFor(Server.Instance.turnDuration + 0.1f);
        Assert.Same(second, state.currentPlayer);
    }

    // The mulligan on the server: a marked card of the starting hand changes places with a deck
    // card past the first draw, a card not in the hand changes nothing, and the starting hand is
    // dealt only once, however late a mulligan or the end of its time comes.
    [Fact]
    public void MulliganSwapsMarkedHandCardsAndDealsOnce()
    {
        using var backend = new BackendFixture();
        GameEventManager.EventlistP1.Clear();
        ServerRpcManager manager = BattleTests.Battle(backend, 0, 1, 2, 3, 4, 5, 6, 7, 8).manager;
        List<RuntimeCard> deck = Player(1).namedZones["Deck"].cards, aiDeck = Player(99).namedZones["Deck"].cards;
        RuntimeCard marked = deck[0];
        List<RuntimeCard> before = deck.ToList(), aiBefore = aiDeck.ToList();

        manager.OnCardFinishChange(Message(new ChangeCardFinishMessage { cradid = new[] { 1 } }), 99);
        Assert.Equal(aiBefore, aiDeck);
        manager.OnCardFinishChange(Message(new ChangeCardFinishMessage { cradid = new[] { marked.cardId } }), 1);
        Assert.True(deck.IndexOf(marked) > 5);
        Assert.NotEqual(marked.cardId, deck[0].cardId);
        Assert.Equal(before.OrderBy(x => x.instanceId), deck.OrderBy(x => x.instanceId));
        Host.RunFor(1.1f);
        Assert.DoesNotContain(marked, Player(1).namedZones["Hand"].cards);

        manager.OnCardFinishChange(Message(new ChangeCardFinishMessage()), 99);
        Assert.True(Host.RunUntil(() => GameUI.Instance.countdown == null, 20));
        Host.RunFor(1.1f);
        Assert.Equal(2, Sent<StartGameMessage>("startgame").Count(x => x.startgame));
    }

    // The end of the game: a player reporting a loss makes the other the winner, a win names the
    // reporter, a surrender is a loss; each result reaches the players.
    [Fact]
    public void EndGameNamesTheWinner()
    {
        using var backend = new BackendFixture();
        DemoHumanPlayer human = BattleTests.Battle(backend);
        ServerRpcManager manager = human.manager;
        GameEventManager.EventlistP1.Clear();

        manager.GameEnding(1, EndGameType.Loss);
        Host.Step();
        Server.Instance.StartCoroutine(Server.Instance.EndGame(99, EndGameType.Win));
        Host.Step();
        manager.SurrenderGame(99);
        Host.Step();
        Assert.Equal(new[] { 99, 99, 1 }, Sent<EndGameMessage>("winnerPlayerIndex").Select(x => x.winnerPlayerIndex));
        Assert.False(human.IsGameStarted());
    }

    // A casual matching run after a league one on the same component counts down its own two
    // minutes: the league run's early AI start does not carry over.
    [Fact]
    public void ACasualMatchingAfterALeagueOneCountsDownItsOwnTime()
    {
        using var backend = new BackendFixture();
        (backend.Server.FreeMatchingTime, backend.Server.LeagueMatchingTime) = (2, 1);
        backend.SignIn();
        GameManager.Instance.Initialize();
        GameManager.Instance.playerDecks = new List<Deck> { new Deck { cards = { new DeckEntry { id = 0, amount = 20 } } } };
        OnlineMultiplayerManager.mode = OnlineMultiplayerManager.GameMode.League;
        Host.Load(() => new GameObject("LeagueManager").AddComponent<LeagueManager>());
        LeagueManager.Instance.playerLeagueData = new PlayerLeagueData { currentLeague = new GameLeague { name = GameLeaguesNames.Trial } };
        LeagueManager.Instance.GetUserDetailsAPI_New();
        Assert.True(Host.RunUntil(() => LeagueManager.Instance.casualMatchingTime == 2 && LeagueManager.Instance.leagueAiMatchingTime == 1, 10));
        MatchPlayers matching = Toss(h => { });
        matching.StartMatching();
        Host.RunFor(2);
        matching.StopCoroutine(matching.sliderCoroutine);

        OnlineMultiplayerManager.mode = OnlineMultiplayerManager.GameMode.Casual;
        matching.StartMatching();
        Assert.True(Host.RunUntil(() => matching != null && matching.buttonText.text == "00:59", 65));
        Assert.False(Object.FindObjectOfType<NetworkSceneManagerDefault>().StartGame);
    }

    // The offline mulligan builds the cards it is given, spells and abilities (without attack
    // and life) as well as creatures.
    [Fact]
    public void TheOfflineMulliganBuildsSpellAndAbilityCards()
    {
        using var backend = new BackendFixture();
        GameEventManager.EventlistP1.Clear();
        BattleTests.Battle(backend);
        MuliganController mulligan = GameUI.Instance.mulliganpannel.GetComponent<MuliganController>();
        // Once the online mulligan's cards are all dealt.
        Assert.True(Host.RunUntil(() => GameEventManager.EventlistP1.Exists(x => x.eventcode == OnlineMultiplayerManager.Instance.mulligan), 10));
        mulligan.StartCoroutine(mulligan.instanceCard(new[] { 5, 7 }, new[] { new cardData(), new cardData() }));
        Host.RunFor(2.2f);
        Assert.Contains(mulligan.playerMulliganCardParent[0].GetComponentsInChildren<MuliganCard>(true), x => x.CardId == 5);
        Assert.Contains(mulligan.playerMulliganCardParent[1].GetComponentsInChildren<MuliganCard>(true), x => x.CardId == 7);
        Assert.Empty(Host.Exceptions);
    }
}
