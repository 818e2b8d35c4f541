using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System;
using System.Collections.Concurrent;
using TCGServerClasses;
using Fusion;
using Newtonsoft.Json;


namespace CCGKit
{
    /// <summary>
    /// The host's game server, kept as a single instance: it keeps the authoritative game state of
    /// the match, builds a separate view of both players for each recipient, drives timed turns
    /// through coroutines and sends the results to the players through their ServerRpcManager.
    /// </summary>
    public class Server : MonoBehaviour
    {
        public static Server Instance;
        public bool isMaster;
        public SessionInfo currentSession;
        public bool candraw;
        public bool canAbility;
        public bool allow_leaveRoom = true;
        /// <summary>The players that have finished their mulligan; Startcountdown resets it.</summary>
        public int muliganCounter;

        public int OnCardMoved = 1;
        public int OnPlayerAttacked = 2;
        public int OnActivateAbility = 3;
        public int leavegranted = 4;

        /// <summary>Cards dealt by "Draw starting hand"; the mulligan swaps only with cards past one more.</summary>
        const int startingHandSize = 5;

        public Stat playermana;
        public Stat playerlife;
        public Stat opponentplayermana;
        public Stat opponentplayerlife;
        public int turnDuration { get; private set; }
        public EffectSolver effectSolver { get; protected set; }
        protected int currentPlayerIndex, currentTurn;
        protected bool gameFinished;
        

        public GameState gameState = new GameState();

        public Coroutine turnCoroutine;

        public Coroutine returnCoroutine;

        public RegisterPlayerMessage PlayerRegistrationHandlermsg;

        /// <summary>The backend's duel of this match, from the game start until its end is reported.</summary>
        GetUserInDuelData duel;


        void Awake()
        {
            // The first instance wins. A later one destroys only this component, not its
            // GameObject, so Instance keeps pointing at the first.
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(this);
            }
            // This runs on every Awake, duplicates included. isMaster gates the start-game log and
            // the state resend after the card swap; the client sets it once its runner is the host.
            isMaster = false;
        }

        void Start()
        {
            OnStartServer();
        }

        /// <summary>
        /// This method is called when the server is started.
        /// </summary>
        public void OnStartServer()
        {
            // Configuration loads before handlers register, because turnDuration and GameManager's
            // config are read from here on.
            LoadGameConfiguration();
            RegisterServerHandlers();
        }

        protected virtual void LoadGameConfiguration()
        {
            GameManager.Instance.Initialize();
            GameConfiguration gameConfiguration = GameManager.Instance.config;
            turnDuration = gameConfiguration.properties.turnDuration;
        }

        public void UpdatePlayerRegistrationHandler()
        {
        }

        protected virtual void RegisterServerHandlers()
        {
        }

        protected virtual void UnregisterServerHandlers()
        {

        }

        /// <summary>
        /// This also runs for a duplicate destroyed in Awake.
        /// </summary>
        protected virtual void OnDestroy()
        {
            UnregisterServerHandlers();
        }

        /// <summary>
        /// This method range when a new connection is accepted by the server.
        /// </summary>
        /// <param name="connectionId">Connection identifier.</param>
        public virtual void OnPlayerConnected(int connectionId)
        {
            
        }

        /// <summary>
        /// This method range when a client disconnects from the server.
        /// </summary>
        /// <param name="connectionId">Connection identifier.</param>
        public virtual void OnPlayerDisconnected(int connectionId)
        {

        }

        /// <summary>
        /// Start the game.
        /// </summary>
        public virtual void StartGame()
        {
            // Turns count from 1. currentTurn grows only when EndTurn wraps the player index back
            // to 0.
            currentTurn = 1;

            List<PlayerInfo> players = gameState.players;
            List<string> playerNicknames = new List<string>(players.Count);
            foreach (var playerinfo in players)
            {
                playerNicknames.Add(playerinfo.nickname);
            }

            // The integer Range excludes its max, so randomIndex is 0 or 1. On 0,
            // currentPlayerIndex keeps its current value, which is 0 on a fresh instance. With
            // fewer than two players, players[1] is out of range.
            int randomIndex = UnityEngine.Random.Range(0, 2);
            if (randomIndex == 1)
            {
                currentPlayerIndex = randomIndex;
            }
            gameState.currentPlayer = players[currentPlayerIndex];
            // Find returns the first player that is not the current one, or null when there is no
            // other.
            gameState.currentOpponent = players.Find(x => x != gameState.currentPlayer);

            // A tick-based seed gives the effect solver a different sequence on each start.
            int rngSeed = Environment.TickCount;
            effectSolver = new EffectSolver(gameState, rngSeed, false);

            // Triggers and destroy conditions are set for every card in every zone before the wait
            // for players begins.
            foreach (PlayerInfo player in players)
            {
                // Both players start with the life of the local player's league.
                player.namedStats["Life"].baseValue = GameManager.Instance.UserLeagues.hp;
                effectSolver.SetTriggers(player);
                foreach (KeyValuePair<int, RuntimeZone> zone in player.zones)
                {
                    foreach (RuntimeCard card in zone.Value.cards)
                    {
                        effectSolver.SetDestroyConditions(card);
                        effectSolver.SetTriggers(card);
                    }
                }
            }
            // players is the gameState.players list itself, so players added later count toward
            // the two-player check. The nicknames were captured above and stay as they are.
            StartCoroutine(WaitingPlayer(players, playerNicknames));
        }


        public IEnumerator completeturn(int time)
        {
            yield return new WaitForSeconds(time);

            EndTurn();
            StartCoroutine(RunTurn());
        }


        private IEnumerator WaitingPlayer(List<PlayerInfo> players, List<string> playerNicknames)
        {
            // Polls once a second. Each retry starts a new coroutine instead of looping, and the
            // seed is taken again on each poll.
            yield return new WaitForSeconds(1f);

            //播种器初始化
            int rngSeed = Environment.TickCount;

            if (players.Count < 2)
            {
                StartCoroutine(WaitingPlayer(players, playerNicknames));
            }
            else
            {
                // Executes the game start actions before sending the start game message. They are
                // declared in the JSON configuration file. This way the initial state (e.g. shuffle
                // zones) is established before sending it to the clients. In this case shuffling the
                // zones means that the decks will be the same in all clients.
                foreach (GameAction action in GameManager.Instance.config.properties.gameStartActions)
                {
                    // Only "Shuffle cards" runs here, so decks are shuffled before any state is
                    // sent. WaitCardToChange runs every other start action, so each action runs
                    // once across the two phases.
                    if (action.name == "Shuffle cards")
                    {
                        ExecuteGameAction(action);
                    }
                }

                for (int i = 0; i < players.Count; ++i)
                {


                    PlayerInfo player = players[i];

                    StartGameMessage sgMsg = new StartGameMessage();
                    // Flags the recipient that StartGame picked as the current player.
                    if (gameState.currentPlayer == player)
                    {
                        sgMsg.IsFirstTurn = true;

                    }
                    else
                    {
                        sgMsg.IsFirstTurn = false;
                    }

                    sgMsg.recipientNetId = player.netId;
                    // playerIndex is the position in gameState.players, the same order as
                    // nicknames, so index i maps to nicknames[i].
                    sgMsg.playerIndex = i;
                    sgMsg.turnDuration = turnDuration;
                    sgMsg.nicknames = playerNicknames.ToArray();
                    // Own zones use owner visibility and the other player's zones use opponent
                    // visibility, so each recipient gets a different view.
                    sgMsg.player = this.GetPlayerNetworkState(player);
                    sgMsg.opponent = this.GetOpponentNetworkState(players.Find(x => x != player));
                    // Only the server holds the decks: the mulligan shows their first cards and swaps
                    // marked ones with deeper cards of its copy.
                    sgMsg.playerDeck = player.namedZones["Deck"].cards.Select(x => x.cardId).ToArray();
                    sgMsg.opponentDeck = players.Find(x => x != player).namedZones["Deck"].cards.Select(x => x.cardId).ToArray();
                    // Both recipients get the same seed in this round.
                    sgMsg.rngSeed = rngSeed;


                    string payload = JsonUtility.ToJson(sgMsg);

                    if (isMaster)
                    {
                        Debug.LogError(JsonUtility.ToJson(sgMsg));
                    }
                    ManagerOf(player).StartGame(Envelope(payload));
                }

                yield return new WaitForSeconds(0.2f);
                // The mulligan runs while the countdown does; one per client, the AI's is the host's.
                foreach (ServerRpcManager manager in players.Select(ManagerOf).Distinct())
                {
                    manager.Startcountdown();
                }
            }

        }


        public virtual void ChangeCards()
        {
            // Startcountdown resets the count. Only the second call starts WaitCardToChange, so
            // the starting hand is drawn once.
            muliganCounter++;

            if (muliganCounter != 2) { return; }

            StartCoroutine(WaitCardToChange());
        }


        private IEnumerator WaitCardToChange()
        {
            yield return new WaitForSeconds(1f);

            // From the real start on, the server's solver and the players' solvers pick their
            // random targets from this one seed, which the start message below carries.
            int rngSeed = Environment.TickCount;
            effectSolver.rng = new System.Random(rngSeed);

            // Runs every start action except "Shuffle cards", which already ran before the start
            // messages were built.
            foreach (GameAction action in GameManager.Instance.config.properties.gameStartActions)
            {
                if (action.name != "Shuffle cards")
                {
                    ExecuteGameAction(action);
                }
            }

            if (isMaster)
            {
                List<PlayerInfo> players = gameState.players;

                for (int i = 0; i < players.Count; ++i)
                {
                    PlayerInfo player = players[i];

                    StartGameMessage sgMsg = new StartGameMessage();
                    sgMsg.recipientNetId = player.netId;
                    sgMsg.playerIndex = i;
                    sgMsg.turnDuration = turnDuration;
                    sgMsg.player = this.GetPlayerNetworkState(player);
                    sgMsg.opponent = this.GetOpponentNetworkState(players.Find(x => x != player));
                    sgMsg.rngSeed = rngSeed;
                    sgMsg.startgame = true;

                    List<NetPlayerInfo> AllPlayerinfo = new List<NetPlayerInfo>();
                    AllPlayerinfo.Add(this.GetPlayerNetworkState(player));
                    AllPlayerinfo.Add(this.GetOpponentNetworkState(players.Find(x => x != player)));

                    string payload = JsonUtility.ToJson(sgMsg);
                    ManagerOf(player).StartGame(Envelope(payload));
                }
            }

            GetBattleID();
            // The first turn begins 3 seconds after this.
            StartCoroutine(StartFurstTurn());
        }

        /// <summary>
        /// Asks the backend for the duel that the match report made for the host's player, and
        /// sends its id to each player.
        /// </summary>
        async void GetBattleID()
        {
            string json = await PlayerRepository.GetUserInDuel(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"), UserStatics.walletAddress);
            if (json == null) return;
            duel = JsonUtility.FromJson<GetUserInDuelResponse>(json).data;
            foreach (ServerRpcManager manager in gameState.players.Select(ManagerOf).Distinct())
            {
                manager.Rpc_GetBattleID(duel.duel_id);
            }
        }






        public virtual void OnCardSelected(bool clickedstate, int cardid)
        {
            CardSelectedMessage message = new CardSelectedMessage();
            message.isSelected = clickedstate;
            message.cardId = cardid;
            List<PlayerInfo> players = gameState.players;
            string payload = JsonUtility.ToJson(message);


            foreach (PlayerInfo uPlayer in players)
            {
            }



        }

        private IEnumerator StartFurstTurn()
        {
            yield return new WaitForSeconds(3f);
            // Stored so StopTurn can cancel this loop.
            turnCoroutine = StartCoroutine(RunTurn());
        }


        public int getCurrentIndex()
        {
            return currentPlayerIndex;
        }

        /// <summary>
        /// Builds the network state of the given player.
        /// </summary>
        /// <param name="player">Player.</param>
        public virtual void SendPlayerInfoToAllClients(PlayerInfo player)
        {
            var playerGameStateMessage = new PlayerGameStateMessage();

            playerGameStateMessage.player = GetPlayerNetworkState(player);
        }

        /// <summary>
        /// Owner's view. Static zones list card ids only when ownerVisibility is Full. Dynamic
        /// zones always carry every card with its stats and keywords.
        /// </summary>
        protected virtual NetPlayerInfo GetPlayerNetworkState(PlayerInfo player)
        {
            NetPlayerInfo networkPlayer = new NetPlayerInfo();
            networkPlayer.id = player.id;
            networkPlayer.netId = player.netId;
            networkPlayer.currentCardInstanceId = player.currentCardInstanceId;

            // The array is sized from the dictionary count and filled in the dictionary's
            // enumeration order.
            NetStat[] stats = new NetStat[player.stats.Count];
            int iStat = 0;
            foreach (var kvp in player.stats)
            {
                Stat stat = kvp.Value;
                stats[iStat++] = NetworkingUtils.GetNetStat(stat);
            }
            networkPlayer.stats = stats;

            GameConfiguration gameConfiguration = GameManager.Instance.config;

            List<NetStaticZone> staticZones = new List<NetStaticZone>();
            List<NetDynamicZone> dynamicZones = new List<NetDynamicZone>();
            foreach (var kvp in player.zones)
            {
                RuntimeZone zone = kvp.Value;
                GameZoneType gameZoneType = gameConfiguration.gameZones.Find(x => x.id == zone.zoneId);
                if (gameZoneType.type == ZoneType.Static)
                {
                    NetStaticZone nsZone = new NetStaticZone();
                    nsZone.zoneId = zone.zoneId;

                    // When visibility is not Full, cards is left unassigned and only numCards is
                    // set. For example, a hidden 30-card zone sends numCards = 30 and no ids.
                    if (gameZoneType.ownerVisibility == ZoneVisibilityType.Full)
                    {
                        nsZone.cards = new NetStaticCard[zone.cards.Count];
                        int iCard = 0;
                        foreach (RuntimeCard card in zone.cards)
                        {
                            NetStaticCard nsCard = new NetStaticCard();
                            nsCard.cardId = card.cardId;
                            nsCard.instanceId = card.instanceId;
                            nsZone.cards[iCard++] = nsCard;
                        }
                    }

                    nsZone.numCards = zone.cards.Count;
                    staticZones.Add(nsZone);
                }
                else if (gameZoneType.type == ZoneType.Dynamic)
                {
                    NetDynamicZone ndZone = new NetDynamicZone();
                    Debug.Log("ServerAI Player Zone Dynamic name=" + zone.name + "ZoneID Count=" + zone.zoneId);
                    ndZone.zoneId = zone.zoneId;
                    ndZone.cards = new NetCard[zone.cards.Count];
                    for (int i = 0; i < zone.cards.Count; i++)
                    {
                        ndZone.cards[i] = NetworkingUtils.GetNetCard(zone.cards[i]);
                    }

                    ndZone.numCards = zone.cards.Count;
                    dynamicZones.Add(ndZone);
                }
            }

            networkPlayer.staticZones = staticZones.ToArray();
            networkPlayer.dynamicZones = dynamicZones.ToArray();

            return networkPlayer;
        }

        /// <summary>
        /// Opponent's view. This mirrors GetPlayerNetworkState but reads opponentVisibility for
        /// static zones and for dynamic zones too.
        /// </summary>
        protected virtual NetPlayerInfo GetOpponentNetworkState(PlayerInfo player)
        {
            NetPlayerInfo networkPlayer = new NetPlayerInfo();
            networkPlayer.id = player.id;
            networkPlayer.netId = player.netId;
            networkPlayer.currentCardInstanceId = player.currentCardInstanceId;

            NetStat[] stats = new NetStat[player.stats.Count];
            int iStat = 0;
            foreach (var kvp in player.stats)
            {
                Stat stat = kvp.Value;
                stats[iStat++] = NetworkingUtils.GetNetStat(stat);
            }
            networkPlayer.stats = stats;

            GameConfiguration gameConfiguration = GameManager.Instance.config;

            List<NetStaticZone> staticZones = new List<NetStaticZone>();
            List<NetDynamicZone> dynamicZones = new List<NetDynamicZone>();
            foreach (var kvp in player.zones)
            {
                RuntimeZone zone = kvp.Value;
                GameZoneType gameZoneType = gameConfiguration.gameZones.Find(x => x.id == zone.zoneId);

                if (gameZoneType.type == ZoneType.Static)
                {
                    NetStaticZone nsZone = new NetStaticZone();
                    nsZone.zoneId = zone.zoneId;

                    if (gameZoneType.opponentVisibility == ZoneVisibilityType.Full)
                    {
                        nsZone.cards = new NetStaticCard[zone.cards.Count];
                        int iCard = 0;
                        foreach (RuntimeCard card in zone.cards)
                        {
                            NetStaticCard nsCard = new NetStaticCard();
                            nsCard.cardId = card.cardId;
                            nsCard.instanceId = card.instanceId;
                            nsZone.cards[iCard++] = nsCard;
                        }
                    }

                    nsZone.numCards = zone.cards.Count;
                    staticZones.Add(nsZone);
                }
                else if (gameZoneType.type == ZoneType.Dynamic)
                {
                    NetDynamicZone ndZone = new NetDynamicZone();
                    Debug.Log("ServerAI Opponent dynamicZone SERVER AI ZoneName+ZoneID=" + zone.name + zone.zoneId);
                    ndZone.zoneId = zone.zoneId;

                    // Unlike the owner view, dynamic zones are filtered here as well. A hidden
                    // dynamic zone carries only numCards.
                    if (gameZoneType.opponentVisibility == ZoneVisibilityType.Full)
                    {
                        ndZone.cards = new NetCard[zone.cards.Count];
                        for (int i = 0; i < zone.cards.Count; i++)
                        {
                            ndZone.cards[i] = NetworkingUtils.GetNetCard(zone.cards[i]);
                        }
                    }

                    ndZone.numCards = zone.cards.Count;
                    dynamicZones.Add(ndZone);
                }
            }

            networkPlayer.staticZones = staticZones.ToArray();
            networkPlayer.dynamicZones = dynamicZones.ToArray();

            return networkPlayer;
        }

        /// <summary>
        /// Ends the game.
        /// </summary>
        /// <param name="playerId">The net id of the player the type is reported for.</param>
        /// <param name="type">Type.</param>
        public virtual IEnumerator EndGame(int playerId, EndGameType type)
        {
            PlayerInfo player = gameState.players.Find(x => x.netId == playerId);
            // RunTurn checks this flag only after its wait and EndTurn. A turn in progress still
            // ends once more before the loop exits.
            gameFinished = true;

            EndGameMessage egMsg = new EndGameMessage();
            switch (type)
            {
                case EndGameType.Win:
                    // winnerPlayerIndex is filled with a netId, not a list index. Any other
                    // EndGameType leaves it at its default.
                    egMsg.winnerPlayerIndex = player.netId;
                    break;
                case EndGameType.Loss:
                    // On a loss, the winner is the other player.
                    egMsg.winnerPlayerIndex = gameState.players.Find(x => x != player).netId;
                    break;
            }

            // The loser ends the duel on the backend against the winner, as a player who quit does.
            // The host's own player has the host user's wallet, the other is the duel's opponent.
            if (duel != null)
            {
                bool hostWon = egMsg.winnerPlayerIndex == DemoHumanPlayer.Instance.playernetId;
                _ = PlayerRepository.FourceEndBattle(UserRegisterationManager.currentAPI, PlayerPrefs.GetString("LoginToken"), duel.duel_id.ToString(),
                    hostWon ? duel.opponent : UserStatics.walletAddress, hostWon ? UserStatics.walletAddress : duel.opponent);
                duel = null;
            }

            string payload = JsonUtility.ToJson(egMsg);
            foreach (ServerRpcManager manager in gameState.players.Select(ManagerOf).Distinct())
            {
                manager.EndGame(Envelope(payload));
            }
            yield break;
        }

        /// <summary>The player leaves the match (surrenders) and so loses it.</summary>
        public void LeaveRoom(int playerId)
        {
            StartCoroutine(EndGame(playerId, EndGameType.Loss));
        }

        /// <summary>
        /// Runs the turns until the game finish.
        /// </summary>
        protected virtual IEnumerator RunTurn()
        {
            // This is the main game loop. It is a coroutine that runs until the game finish.
            while (!gameFinished)
            {
                // Each pass starts a turn, waits turnDuration seconds, then ends the turn, which
                // advances currentPlayerIndex.
                StartTurn();
                // Wait for the turn duration time.


                yield return new WaitForSeconds(turnDuration);


                EndTurn();
            }
        }

        /// <summary>
        /// Method that starts a new turn. It executes the turn start actions configured in the
        /// game configuration JSON file.
        /// </summary>

        protected virtual void StartTurn()
        {
            // The turn start work runs in a coroutine that resumes on a later frame, so RunTurn's
            // wait is already counting when the turn start actions run.
            StartCoroutine(CaroutineTurn());
        }

        private IEnumerator CaroutineTurn()
        {
            yield return new WaitForSeconds(0f);


            List<PlayerInfo> players = gameState.players;

            // Both roles are reassigned from currentPlayerIndex, which the previous EndTurn
            // advanced.
            gameState.currentPlayer = players[currentPlayerIndex];
            gameState.currentOpponent = players.Find(x => x != gameState.currentPlayer);

            // numTurn counts only the active player's own turns.
            gameState.currentPlayer.numTurn++;

            // Order matters. Turn start actions, then the subclass hook, then the effect solver,
            // then the messages, so the messages reflect all of these.
            foreach (GameAction action in GameManager.Instance.config.properties.turnStartActions)
            {
                ExecuteGameAction(action);
            }

            PerformTurnStartStateInitialization();

            effectSolver.OnTurnStarted();


            for (int i = 0; i < players.Count; ++i)
            {
                PlayerInfo player = players[i];

                StartTurnMessage msg = new StartTurnMessage();
                msg.recipientNetId = player.netId;
                msg.isRecipientTheActivePlayer = player == gameState.currentPlayer;
                msg.turn = currentTurn;
                msg.player = this.GetPlayerNetworkState(player);
                msg.opponent = this.GetOpponentNetworkState(players.Find(x => x != player));

                string payload = JsonUtility.ToJson(msg);
                ManagerOf(player).StartTurn(StringCompressor.CompressString(Envelope(payload)));
            }
        }



        /// <summary>
        /// This method is used to perform any initialization logic in game states that inherit from
        /// this class.
        /// </summary>
        protected virtual void PerformTurnStartStateInitialization() { }

        /// <summary>
        /// Method that ends the current turn. It executes the turn end actions configured in the
        /// game configuration JSON file.
        /// </summary>

        protected virtual void EndTurn()
        {
            foreach (GameAction action in GameManager.Instance.config.properties.turnEndActions)
            {
                ExecuteGameAction(action);
            }

            List<PlayerInfo> players = gameState.players;

            foreach (PlayerInfo player in players)
            {
                foreach (KeyValuePair<int, Stat> stat in player.stats)
                {
                    // Player stats tick for both players every turn.
                    stat.Value.OnEndTurn();
                }
            }

            // Card stats tick only for the player whose turn is ending.
            foreach (var z in players[currentPlayerIndex].zones)
            {
                // We use ToList() to avoid an InvalidOperationException.
                foreach (RuntimeCard card in z.Value.cards.ToList())
                {
                    foreach (KeyValuePair<int, Stat> stat in card.stats)
                    {
                        stat.Value.OnEndTurn();
                    }
                }
            }
            // An ability card's life counts its owner's turns down here too, as its board view
            // does on the client, so the server's state keeps it and sends it to the graveyard.
            foreach (RuntimeCard card in players[currentPlayerIndex].namedZones["Board"].cards.FindAll(x => x.cardType.name == "Ability"))
            {
                card.namedStats["Life"].AddModifier(new Modifier(-1));
            }

            for (int i = 0; i < players.Count; ++i)
            {
                PlayerInfo player = players[i];

                EndTurnMessage etMsg = new EndTurnMessage();
                etMsg.recipientNetId = player.netId;
                // This is read before the index advances, so it flags the player whose turn just
                // ended.
                etMsg.isRecipientTheActivePlayer = player == players[currentPlayerIndex];

                string payload = JsonUtility.ToJson(etMsg);
                ManagerOf(player).EndTurn(StringCompressor.CompressString(Envelope(payload)));
            }

            // Advance and wrap. With two players, starting at index 1, this gives 1 → 0, and
            // currentTurn becomes 2 after a single turn.
            currentPlayerIndex++;
            if (currentPlayerIndex == players.Count)
            {
                currentPlayerIndex = 0;
                currentTurn++;
            }
        }

        /// <summary>
        /// Cuts the current turn short. The running loop is stopped first so its own EndTurn cannot
        /// run as well, then the turn ends at once and a fresh loop starts for the next player.
        /// </summary>
        public virtual void StopTurn()
        {
            if (turnCoroutine != null)
            {
                StopCoroutine(turnCoroutine);
            }

            if (returnCoroutine != null)
            {
                StopCoroutine(returnCoroutine);
            }

            EndTurn();

            turnCoroutine = StartCoroutine(RunTurn());

        }

        /// <summary>
        /// Executes a particular game action, known by its name in the configuration.
        /// </summary>
        /// <param name="action">Action.</param>
        public void ExecuteGameAction(GameAction action)
        {
            switch (action.name)
            {
                case "Shuffle cards":
                    foreach (PlayerInfo player in gameState.players)
                    {
                        List<RuntimeCard> deck = player.namedZones["Deck"].cards;
                        for (int i = deck.Count - 1; i > 0; i--)
                        {
                            int j = effectSolver.rng.Next(i + 1);
                            (deck[i], deck[j]) = (deck[j], deck[i]);
                        }
                    }
                    break;
                case "Draw starting hand":
                    foreach (PlayerInfo player in gameState.players)
                    {
                        DrawCards(player, startingHandSize);
                    }
                    break;
                case "Increase mana":
                    // The league gives the first turn's mana and what each later turn adds.
                    League league = GameManager.Instance.UserLeagues;
                    gameState.currentPlayer.namedStats["Mana"].baseValue = league.initialManaCost + (gameState.currentPlayer.numTurn - 1) * league.increaseManaCount;
                    break;
                case "Draw a card":
                    DrawCardsAndTell(gameState.currentPlayer, 1);
                    break;
            }
        }

        /// <summary>
        /// The player draws the cards, and both players are told: the drawer of the cards it drew,
        /// the other of their number.
        /// </summary>
        public void DrawCardsAndTell(PlayerInfo drawer, int numCards)
        {
            PlayerInfo other = gameState.players.Find(x => x != drawer);
            NetCard[] cards = DrawCards(drawer, numCards).Select(NetworkingUtils.GetNetCard).ToArray();
            ManagerOf(drawer).OnPlayerDrewCard(Envelope(JsonUtility.ToJson(new PlayerDrewCardsMessage { playerNetId = drawer.netId, cards = cards })));
            ManagerOf(other).OnOpponentDrewCard(Envelope(JsonUtility.ToJson(new OpponentDrewCardsMessage { recipientNetId = other.netId, playerNetId = drawer.netId, numCards = cards.Length })));
        }

        /// <summary>Moves the player's top deck cards into the hand, as far as it has room, and returns them.</summary>
        List<RuntimeCard> DrawCards(PlayerInfo player, int numCards)
        {
            List<RuntimeCard> cards = player.namedZones["Deck"].cards.Take(numCards).ToList();
            foreach (RuntimeCard card in cards)
            {
                effectSolver.MoveCard(player.netId, card, "Deck", "Hand");
            }
            return cards.FindAll(player.namedZones["Hand"].cards.Contains);
        }

        /// <summary>
        /// Swaps the given cards of the player's starting hand (the deck's first cards) for random
        /// deck cards past the first draw that are not marked themselves, then counts the player's
        /// mulligan as done.
        /// </summary>
        public void SwitchCard(List<int> cardIds, int playerId)
        {
            List<RuntimeCard> deck = gameState.players.Find(x => x.netId == playerId).namedZones["Deck"].cards;
            foreach (int cardId in cardIds)
            {
                int index = deck.FindIndex(0, startingHandSize, x => x.cardId == cardId);
                List<RuntimeCard> others = deck.Skip(startingHandSize + 1).Where(x => !cardIds.Contains(x.cardId)).ToList();
                if (index < 0 || others.Count == 0)
                {
                    continue;
                }
                RuntimeCard other = others[effectSolver.rng.Next(others.Count)];
                deck[deck.IndexOf(other)] = deck[index];
                deck[index] = other;
            }
            ChangeCards();
        }

        /// <summary>The mulligan time is over: the players that have not finished are done.</summary>
        public void mulligans()
        {
            while (muliganCounter < 2)
            {
                ChangeCards();
            }
        }

        /// <summary>Logs the deck size of the first player to register.</summary>
        public void TotalCards()
        {
            Debug.Log("Total cards : " + gameState.players[0].namedZones["Deck"].numCards);
        }

        /// <summary>
        /// Brings the card's server copy up to date before it is moved: its element, kind and
        /// creature abilities from its definition.
        /// </summary>
        public RuntimeCard SetCardData(RuntimeCard card)
        {
            card.SetupElement();
            card.SetupCreatureAbilitie();
            return card;
        }

        /// <summary>The ServerRpcManager a player's messages go through (the AI's is the host player's).</summary>
        ServerRpcManager ManagerOf(PlayerInfo player)
        {
            return ServerRunnerManager.Instance.Objects[player.netId];
        }

        /// <summary>The message text in the match event envelope, kept in the log of sent events.</summary>
        string Envelope(string payload)
        {
            EventData eventData = new EventData { obj = payload, eventSquenceId = GameEventManager.eventSquenceId };
            GameEventManager.EventlistP1.Add(eventData);
            return JsonConvert.SerializeObject(eventData);
        }
    }
} // namespace CCGKit
