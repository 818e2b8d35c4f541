using System.Collections.Generic;
using System.Linq;
using CCGKit;
using Fusion;
using Fusion.Sample.DedicatedServer;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class MatchTests
{
    static readonly int[] Deck = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 0, 1, 2, 3, 4, 5, 6, 7, 8 };

    /// <summary>
    /// What the match scene holds: the persistent managers, the game server and its registry, the
    /// client with its runner and player object, the battle UI and the local player; the league
    /// values are the ones the toss copies.
    /// </summary>
    static DemoHumanPlayer MatchScene()
    {
        DemoHumanPlayer human = null;
        GameManager.Instance.UserLeagues = new TCGServerClasses.League { hp = 25, initialManaCost = 1, increaseManaCount = 1 };
        Host.Load(() =>
        {
            new GameObject("OnlineMultiplayerManager").AddComponent<OnlineMultiplayerManager>().aiplayer = Host.Prefab("AIPlayer", go => go.AddComponent<DemoAIPlayer>());
            new GameObject("PhotonNetworkManager").AddComponent<PhotonNetworkManager>();
            if (SocketHandler.Instance == null) new GameObject("SocketHandler").AddComponent<SocketHandler>();
            new GameObject("Server").AddComponent<Server>();
            new GameObject("ServerRunnerManager").AddComponent<ServerRunnerManager>();
            new GameObject("BaseScene").AddComponent<BaseScene>();
            Host.Fill(new GameObject("GameUI").AddComponent<GameUI>()).endTurnButton = Host.Fill(new GameObject("EndTurn").AddComponent<EndTurnButton>());
            new GameObject("ItemsGenerator").AddComponent<ItemsGenerator>();
            new GameObject("NetworkSceneManager").AddComponent<NetworkSceneManagerDefault>();
            var client = new GameObject("ClientManager").AddComponent<ClientManager>();
            client.runnerPrefab = new GameObject("Runner").AddComponent<NetworkRunner>();
            client.playerPrefab = Host.Prefab("Player", go => { go.AddComponent<NetworkObject>(); go.AddComponent<ServerRpcManager>(); }).GetComponent<ServerRpcManager>();
            human = new GameObject("Player").AddComponent<DemoHumanPlayer>();
            human.creatureCardViewPrefab = Host.Prefab("CardView", go => Host.Fill(go.AddComponent<CardView>()));
            human.opponentCardPrefab = Host.Prefab("OpponentCard", go => { });
        });
        return human;
    }

    static string Message(object msg) => JsonConvert.SerializeObject(new EventData { obj = JsonUtility.ToJson(msg) });

    static string Register(int netId) => Message(new RegisterPlayerMessage { netId = netId, name = netId == 99 ? "AI" : "Me", isHuman = netId != 99, deck = Deck });

    /// <summary>The client started, the AI spawned, and both registered through the host player's object.</summary>
    static ServerRpcManager StartedMatch(DemoHumanPlayer human)
    {
        ClientManager.Singleton.State_StartClient();
        Host.Step();
        Object.Instantiate(OnlineMultiplayerManager.Instance.aiplayer);
        PhotonNetworkManager.Instance.AI = true;
        human.manager.register(Register(1));
        human.manager.register(Register(99));
        return human.manager;
    }

    /// <summary>The sent messages of the type, known by a field only it has.</summary>
    static List<T> Sent<T>(string field) => GameEventManager.EventlistP1.Select(e => e.obj).Where(o => o.Contains("\"" + field + "\""))
        .Select(JsonUtility.FromJson<T>).ToList();

    static PlayerInfo Player(int netId) => Server.Instance.gameState.players.Find(x => x.netId == netId);

    // G1: the toss copies the league values and starts the client: the runner runs as host, the
    // local player's object is spawned and reports the league; the league option shows the
    // player's league; matching counts down and, with no second player, goes to the AI.
    [Fact]
    public void TossStartsTheHostAndMatchingCountsDownToTheAI()
    {
        using var backend = new BackendFixture();
        backend.Server.FreeMatchingTime = 1;
        backend.SignIn();
        OnlineMultiplayerManager.mode = OnlineMultiplayerManager.GameMode.Casual;
        Host.Load(() => new GameObject("LeagueManager").AddComponent<LeagueManager>());
        LeagueManager.Instance.playerLeagueData = new PlayerLeagueData { currentLeague = new GameLeague { name = GameLeaguesNames.Bronze1 } };
        LeagueManager.Instance.GetUserDetailsAPI_New();
        Assert.True(Host.RunUntil(() => LeagueManager.Instance.casualMatchingTime == 1 && LeagueManager.Instance.getUserDetails?.data != null, 10));
        DemoHumanPlayer human = MatchScene();
        MatchPlayers matching = null;
        casualMatchingOptionsUIController options = null;
        Host.Load(() =>
        {
            Host.Fill(new GameObject("Toss").AddComponent<TossSceneManager>()).lobbyScene = new GameObject("Lobby").AddComponent<LobbyScene>();
            matching = Host.Fill(new GameObject("Matching").AddComponent<MatchPlayers>());
            options = new GameObject("Options").AddComponent<casualMatchingOptionsUIController>();
            options.allButtonSelectedImages = Enumerable.Range(0, 6).Select(i => new GameObject("League" + i)).ToList();
        });
        Host.RunFor(0.1f);

        NetworkRunner runner = ClientManager.Singleton._instanceRunner;
        Assert.True(runner.IsServer && human.manager.HasInputAuthority);
        Assert.Equal(LeagueManager.Instance.getUserDetails.data.league_data.playerHp, GameManager.Instance.UserLeagues.hp);
        Assert.Equal("", runner.SessionInfo.Properties["League"].PropertyValue);
        Assert.Equal(new[] { false, true, false, false, false, false }, options.allButtonSelectedImages.Select(x => x.activeSelf));

        matching.StartMatching();
        Host.RunFor(1.05f);
        Assert.Equal(("MATCHING", "00:59"), (matching.PlayButtonHeading.text, matching.buttonText.text));
        Host.RunFor(60);
        Assert.False(ClientManager.Singleton.StartPVP);
        Assert.True(Object.FindObjectOfType<NetworkSceneManagerDefault>().StartGame);
    }

    // G2: with no second player after the toss's 16 s the room closes and the AI is spawned; the
    // players' names and the VS show once the start comes; cancel goes back home.
    [Fact]
    public void TossFallsBackToTheAIShowsTheVersusAndCancelsHome()
    {
        Engine.Fresh();
        OnlineMultiplayerManager.mode = OnlineMultiplayerManager.GameMode.NonBattle;
        MatchScene();
        ClientManager.Singleton.State_StartClient();
        SplashTossController toss = null;
        Host.Load(() =>
        {
            new GameObject("Dots").AddComponent<loadingDotsAnimation>();
            toss = Host.Fill(new GameObject("SplachToss").AddComponent<SplashTossController>());
            toss.vsAnimList = new List<Sprite> { new Sprite() };
            GameUI ui = GameUI.Instance;
            ui.cutSceneVideo.AddComponent<Transform>();
            new GameObject("Clip").transform.SetParent(ui.cutSceneVideo.transform);
            new GameObject("Player").AddComponent<UnityEngine.Video.VideoPlayer>().transform.SetParent(ui.cutSceneVideo.transform);
            ui.sky.AddComponent<MeshRenderer>();
            (ui.cutSceneVideos, ui.cubeMapMaterials, ui.cubeMapPos) = (new UnityEngine.Video.VideoClip[1], new Material[1], new[] { new GameObject("Pos").transform });
        });
        NetworkRunner runner = ClientManager.Singleton._instanceRunner;
        Host.RunFor(15.5f);
        Assert.True(runner.SessionInfo.IsOpen);
        Host.RunFor(1);
        Assert.False(runner.SessionInfo.IsOpen || runner.SessionInfo.IsVisible);
        Assert.Equal(1, runner.SessionInfo.Properties["Maxplayers"].PropertyValue);
        Assert.True(PhotonNetworkManager.Instance.AI);
        Assert.NotNull(OnlineMultiplayerManager.Instance.demoAiPlayer);

        toss.GetPlayersInfo("Me", "AI", true, 0);
        Host.RunFor(6);
        Assert.Equal(("Me", "AI", "100%"), (toss.CurrentPlayerText.text, toss.OpponentPlayerText.text, toss.sliderValueText.text));
        Assert.True(toss.vsLogo.activeSelf && toss.CardChange.activeSelf && !toss.gameObject.activeSelf);

        toss.OnCancelButtonClick();
        Assert.True(Host.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "_Home", 2));
        Assert.False(PhotonNetworkManager.Instance.AI);
        Assert.Null(Object.FindObjectOfType<DemoAIPlayer>());
        OnlineMultiplayerManager.mode = OnlineMultiplayerManager.GameMode.Casual;
    }

    // G3: the human and the AI (netId 99) register through the host player's object; the server
    // sends each its start message, which reaches DemoHumanPlayer.startGame and reports the AI
    // match on the socket, and starts the mulligan countdown.
    [Fact]
    public void RegisteringBothPlayersStartsTheGame()
    {
        using var backend = new BackendFixture();
        backend.SignIn();
        GameEventManager.EventlistP1.Clear();
        DemoHumanPlayer human = MatchScene();
        ServerRpcManager manager = StartedMatch(human);

        Assert.Equal(new[] { 1, 99 }, Server.Instance.gameState.players.Select(x => x.netId));
        Assert.Same(manager, ServerRunnerManager.Instance.Objects[99]);
        Host.RunFor(1.3f);

        Assert.True(human.IsGameStarted());
        Assert.Equal(new[] { 1, 99 }, Sent<StartGameMessage>("startgame").Select(x => x.recipientNetId));
        Assert.All(Sent<StartGameMessage>("startgame"), x => Assert.False(x.startgame));
        Assert.Equal(25, Player(99).namedStats["Life"].effectiveValue);
        Assert.NotNull(GameUI.Instance.countdown);
        var duel = JsonConvert.DeserializeObject<GetUserInDuelResponse>(BackendFixture.Await(PlayerRepository.GetUserInDuel(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"), UserStatics.walletAddress)));
        Assert.True(duel.data.in_duel);
    }

    // G4: once the toss splash is gone the mulligan shows both starting hands; a tap marks an own
    // card and OK sends it, and the server swaps it for another card from the deck.
    [Fact]
    public void MulliganOkSwapsTheMarkedCardOnTheServer()
    {
        Engine.Fresh();
        DemoHumanPlayer human = MatchScene();
        ServerRpcManager manager = StartedMatch(human);
        Host.RunFor(1.3f);
        MuliganController mulligan = null;
        GameObject splash = new GameObject("SplachToss");
        Host.Load(() =>
        {
            mulligan = Host.Fill(new GameObject("Mulligan").AddComponent<MuliganController>());
            (mulligan.TossObject, GameUI.Instance.mulliganpannel) = (splash, mulligan.gameObject);
            mulligan.playerMulliganCardParent = Enumerable.Range(0, 5).Select(i => new GameObject("Own" + i)).ToList();
            mulligan.opponentMulliganCardParent = Enumerable.Range(0, 5).Select(i => new GameObject("Opponent" + i)).ToList();
            (mulligan.muliganPlayers, mulligan.PlayermuliganCards, mulligan.OpponentmuliganCards) = (new List<MuliganPlayer>(), new List<MuliganCard>(), new List<MuliganCard>());
            mulligan.CardPrefab = Host.Prefab("MulliganCard", go =>
            {
                go.AddComponent<BoxCollider2D>();
                foreach (string icon in new[] { "AttackIcon", "HealthIcon", "CostIcon" }) new GameObject(icon).transform.SetParent(go.transform);
                Host.Fill(go.AddComponent<MuliganCard>()).boxcollider = go.GetComponent<BoxCollider2D>();
            });
        });
        mulligan.GetPlayer(human);
        foreach (int netId in new[] { 1, 99 }) mulligan.GetZone(netId, Player(netId).namedZones["Deck"], GameManager.Instance.config);
        List<RuntimeCard> deck = Player(1).namedZones["Deck"].cards;
        RuntimeCard marked = deck[0];

        splash.SetActive(false);
        Host.RunFor(1);
        Assert.Equal((5, 5), (mulligan.PlayermuliganCards.Count, mulligan.OpponentmuliganCards.Count));
        MuliganCard first = mulligan.PlayermuliganCards.Find(x => x.position == 0);
        first.OnMouseDown();
        mulligan.OkButton();

        Assert.True(first.IsClicked);
        Assert.True(deck.IndexOf(marked) > 5);
        Assert.Equal(1, Server.Instance.muliganCounter);
    }

    // The server's turns: the hands are dealt once the human keeps its hand and the client's
    // mulligan time ends the AI's, the first turn gives
    // its player the league's mana and a card, a stop turn hands the turn over, the next turn of
    // the same player adds mana, and a turn that runs out of time ends by itself.
    [Fact]
    public void TurnsDealManaAndCardsAndSwitchOnStopTurnOrTimeout()
    {
        Engine.Fresh();
        GameEventManager.EventlistP1.Clear();
        ServerRpcManager manager = StartedMatch(MatchScene());
        Host.RunFor(1.3f);
        manager.OnCardFinishChange(Message(new ChangeCardFinishMessage()), 1);
        manager.Startmuligan();
        Host.RunFor(4.2f);

        GameState state = Server.Instance.gameState;
        PlayerInfo first = state.currentPlayer, second = state.currentOpponent;
        Assert.Equal(new[] { false, false, true, true }, Sent<StartGameMessage>("startgame").Select(x => x.startgame));
        Assert.Equal((6, 5), (first.namedZones["Hand"].numCards, second.namedZones["Hand"].numCards));
        Assert.Equal(1, first.namedStats["Mana"].effectiveValue);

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
        Engine.Fresh();
        ServerRpcManager manager = StartedMatch(MatchScene());
        Host.RunFor(1.3f);
        List<RuntimeCard> deck = Player(1).namedZones["Deck"].cards, aiDeck = Player(99).namedZones["Deck"].cards;
        RuntimeCard marked = deck[0];
        int notInHand = aiDeck.Skip(5).Select(x => x.cardId).First(id => aiDeck.Take(5).All(x => x.cardId != id));
        List<RuntimeCard> before = deck.ToList(), aiBefore = aiDeck.ToList();

        manager.OnCardFinishChange(Message(new ChangeCardFinishMessage { cradid = new[] { notInHand } }), 99);
        Assert.Equal(aiBefore, aiDeck);
        manager.OnCardFinishChange(Message(new ChangeCardFinishMessage { cradid = new[] { marked.cardId } }), 1);
        Assert.True(deck.IndexOf(marked) > 5);
        Assert.NotEqual(marked.cardId, deck[0].cardId);
        Assert.Equal(before.OrderBy(x => x.instanceId), deck.OrderBy(x => x.instanceId));
        Host.RunFor(1.1f);
        Assert.DoesNotContain(marked, Player(1).namedZones["Hand"].cards);

        manager.Startmuligan();
        manager.OnCardFinishChange(Message(new ChangeCardFinishMessage()), 99);
        Host.RunFor(1.1f);
        Assert.Equal(5, Player(1).namedZones["Hand"].numCards);
    }

    // The end of the game: a player reporting a loss makes the other the winner, a win names the
    // reporter, a surrender is a loss; each result reaches the players.
    [Fact]
    public void EndGameNamesTheWinner()
    {
        Engine.Fresh();
        GameEventManager.EventlistP1.Clear();
        DemoHumanPlayer human = MatchScene();
        ServerRpcManager manager = StartedMatch(human);
        Host.RunFor(1.3f);

        manager.GameEnding(1, EndGameType.Loss);
        Host.Step();
        Server.Instance.StartCoroutine(Server.Instance.EndGame(99, EndGameType.Win));
        Host.Step();
        manager.SurrenderGame(99);
        Host.Step();
        Assert.Equal(new[] { 99, 99, 1 }, Sent<EndGameMessage>("winnerPlayerIndex").Select(x => x.winnerPlayerIndex));
        Assert.False(human.IsGameStarted());
    }
}
