using System.Collections.Generic;
using System.Linq;

namespace CCGKit
{
    /// <summary>
    /// Applies the rules to a game state: moves cards between zones, resolves fights, destroys
    /// cards whose destroy conditions hold, and resolves the cards' triggered abilities.
    /// </summary>
    public class EffectSolver
    {
        public GameState gameState;

        /// <summary>
        /// Seeded, so that every solver given the same seed picks the same random targets.
        /// </summary>
        public System.Random rng;

        /// <summary>
        /// False for the server's solver.
        /// </summary>
        public bool isClient;

        /// <summary>
        /// The targets chosen for the move being made, handed to the abilities it triggers.
        /// </summary>
        List<int> pendingTargetInfo;

        public EffectSolver(GameState gameState, int rngSeed, bool isClient)
        {
            this.gameState = gameState;
            this.rng = new System.Random(rngSeed);
            this.isClient = isClient;
        }

        /// <summary>
        /// Moves the card of the player with the given net id from one of its zones to another,
        /// by zone name, unless the destination is full. Abilities triggered by the card entering
        /// the destination zone get targetInfo: [net id of the target's owner, instance id] for a
        /// target card, [net id] for a target player.
        /// </summary>
        public void MoveCard(int playerNetId, RuntimeCard card, string originZone, string destinationZone,
            List<int> targetInfo = null)
        {
            var player = gameState.players.Find(x => x.netId == playerNetId);
            var destination = player?.namedZones[destinationZone];
            if (card == null || destination == null || destination.numCards >= destination.maxCards)
            {
                return;
            }
            pendingTargetInfo = targetInfo;
            player.namedZones[originZone].RemoveCard(card);
            // A card its caller already put there (Iron Boomerang moves the lists first) is not added twice.
            if (!destination.cards.Contains(card))
                destination.AddCard(card);
            pendingTargetInfo = null;
        }

        /// <summary>
        /// Each creature takes the other's attack; one left at 0 life is destroyed by its destroy
        /// conditions.
        /// </summary>
        public void FightCreature(int attackingPlayerNetId, RuntimeCard attackingCard, RuntimeCard attackedCard)
        {
            var attackingAttack = attackingCard.namedStats["Attack"].effectiveValue;
            var attackedAttack = attackedCard.namedStats["Attack"].effectiveValue;
            attackedCard.namedStats["Life"].baseValue -= attackingAttack;
            attackingCard.namedStats["Life"].baseValue -= attackedAttack;
        }

        /// <summary>
        /// The attacking creature hits the opponent of the player with the given net id, who loses
        /// the creature's attack in life when applyDamage is true.
        /// </summary>
        public void FightPlayer(int attackingPlayerNetId, int cardInstanceId, bool applyDamage)
        {
            var attackingPlayer = gameState.players.Find(x => x.netId == attackingPlayerNetId);
            var attackedPlayer = gameState.players.Find(x => x.netId != attackingPlayerNetId);
            var card = attackingPlayer?.namedZones["Board"].cards.Find(x => x.instanceId == cardInstanceId);
            if (card == null || attackedPlayer == null || !applyDamage)
            {
                return;
            }
            attackedPlayer.namedStats["Life"].baseValue -= card.namedStats["Attack"].effectiveValue;
        }

        /// <summary>
        /// Makes the player's cards resolve their OnCardEnteredZoneTrigger abilities when they
        /// enter one of the player's zones. A spell resolves as it enters the board, and then goes
        /// to the graveyard, as a destroyed card does.
        /// </summary>
        public void SetTriggers(PlayerInfo player)
        {
            foreach (var zone in player.zones.Values)
            {
                var zoneId = zone.zoneId;
                zone.onCardAdded += card =>
                {
                    ResolveTriggeredAbilities<OnCardEnteredZoneTrigger>(card, zoneId, pendingTargetInfo);
                    if (zone.name == "Board" && card.cardType.name == "Spell")
                    {
                        zone.RemoveCard(card);
                        player.namedZones["Graveyard"].AddCard(card);
                    }
                };
            }
        }

        /// <summary>
        /// Makes the card resolve its OnPlayerTurnStartedTrigger abilities when its owner's turn
        /// starts while the card is in the trigger's zone.
        /// </summary>
        public void SetTriggers(RuntimeCard card)
        {
            if (GetTriggeredAbilities<OnPlayerTurnStartedTrigger>(card).Any())
            {
                card.ownerPlayer.onTurnStarted += () =>
                {
                    var zone = card.ownerPlayer.GetZone(card);
                    if (zone != null)
                    {
                        ResolveTriggeredAbilities<OnPlayerTurnStartedTrigger>(card, zone.zoneId, null);
                    }
                };
            }
        }

        /// <summary>
        /// Moves the card to its owner's graveyard as soon as one of its card type's destroy
        /// conditions holds after a change of the stat it checks.
        /// </summary>
        public void SetDestroyConditions(RuntimeCard card)
        {
            var cardType = card.cardType;
            if (cardType == null)
            {
                return;
            }
            foreach (var condition in cardType.destroyConditions.OfType<StatDestroyCardCondition>())
            {
                if (!card.stats.TryGetValue(condition.statId, out Stat stat))
                {
                    continue;
                }
                stat.onValueChanged += (oldValue, newValue) =>
                {
                    var zone = card.ownerPlayer?.GetZone(card);
                    if (condition.IsTrue(card) && zone != null && zone.name != "Graveyard")
                    {
                        zone.RemoveCard(card);
                        card.ownerPlayer.namedZones["Graveyard"].AddCard(card);
                    }
                };
            }
        }

        /// <summary>
        /// Tells the current player that its turn has started.
        /// </summary>
        public void OnTurnStarted()
        {
            gameState.currentPlayer?.onTurnStarted?.Invoke();
        }

        IEnumerable<TriggeredAbility> GetTriggeredAbilities<T>(RuntimeCard card) where T : Trigger
        {
            var definition = gameState.config.GetCard(card.cardId);
            if (definition == null)
            {
                return Enumerable.Empty<TriggeredAbility>();
            }
            return definition.abilities.OfType<TriggeredAbility>().Where(x => x.trigger is T);
        }

        void ResolveTriggeredAbilities<T>(RuntimeCard card, int zoneId, List<int> targetInfo) where T : Trigger
        {
            var abilities = GetTriggeredAbilities<T>(card).Where(x => x.trigger.zoneId == zoneId);
            foreach (var ability in abilities.ToList())
            {
                ResolveAbility(ability, card, targetInfo);
            }
        }

        /// <summary>
        /// Resolves the ability's effect on each of its targets, as seen from the card's owner.
        /// </summary>
        public void ResolveAbility(Ability ability, RuntimeCard sourceCard, List<int> targetInfo = null)
        {
            var owner = sourceCard.ownerPlayer;
            var opponent = gameState.players.Find(x => x != owner);
            if (ability.effect is PlayerEffect playerEffect)
            {
                var target = ability.target as PlayerTargetBase;
                foreach (var player in GetPlayerTargets(target, owner, opponent, targetInfo))
                {
                    playerEffect.Resolve(gameState, player);
                }
            }
            else if (ability.effect is CardEffect cardEffect)
            {
                var target = ability.target as CardTargetBase;
                foreach (var card in GetCardTargets(cardEffect, target, sourceCard, owner, opponent, targetInfo))
                {
                    cardEffect.Resolve(gameState, card);
                }
            }
        }

        List<PlayerInfo> GetPlayerTargets(PlayerTargetBase target, PlayerInfo owner, PlayerInfo opponent,
            List<int> targetInfo)
        {
            var effectTarget = target.GetTarget();
            var players = effectTarget == EffectTarget.Player ? new List<PlayerInfo> { owner }
                : effectTarget == EffectTarget.Opponent ? new List<PlayerInfo> { opponent }
                : new List<PlayerInfo>(gameState.players);
            players.RemoveAll(x => x == null || !target.conditions.All(c => c.IsTrue(x)));
            if (effectTarget == EffectTarget.TargetPlayer)
            {
                players.RemoveAll(x => targetInfo == null || targetInfo.Count < 1 || x.netId != targetInfo[0]);
            }
            return effectTarget == EffectTarget.RandomPlayer ? PickOne(players) : players;
        }

        /// <summary>
        /// The cards of the effect's zone and card type on the target's side that fulfil the
        /// conditions: all of them, a random one, or the one chosen in targetInfo.
        /// </summary>
        List<RuntimeCard> GetCardTargets(CardEffect effect, CardTargetBase target, RuntimeCard sourceCard,
            PlayerInfo owner, PlayerInfo opponent, List<int> targetInfo)
        {
            var effectTarget = target.GetTarget();
            var cards = new List<RuntimeCard>();
            if (effectTarget == EffectTarget.ThisCard)
            {
                cards.Add(sourceCard);
            }
            else
            {
                // PlayerCard, RandomPlayerCard and AllPlayerCards look at the owner's side, the
                // Opponent kinds at the opponent's, TargetCard, RandomCard and AllCards at both.
                var side = effectTarget.ToString();
                if (!side.Contains("Opponent"))
                {
                    cards.AddRange(owner.zones[effect.gameZoneId].cards);
                }
                if (!side.Contains("Player"))
                {
                    cards.AddRange(opponent.zones[effect.gameZoneId].cards);
                }
            }
            cards.RemoveAll(x => x.cardType.id != effect.cardTypeId || !target.conditions.All(c => c.IsTrue(x)));
            switch (effectTarget)
            {
                case EffectTarget.PlayerCard:
                case EffectTarget.OpponentCard:
                case EffectTarget.TargetCard:
                    cards.RemoveAll(x => targetInfo == null || targetInfo.Count < 2
                        || x.ownerPlayer.netId != targetInfo[0] || x.instanceId != targetInfo[1]);
                    break;
                case EffectTarget.RandomPlayerCard:
                case EffectTarget.RandomOpponentCard:
                case EffectTarget.RandomCard:
                    cards = PickOne(cards);
                    break;
            }
            return cards;
        }

        /// <summary>
        /// One of the items, picked with the solver's generator.
        /// </summary>
        List<T> PickOne<T>(List<T> items)
        {
            return items.Count == 0 ? items : new List<T> { items[rng.Next(items.Count)] };
        }
    }
}
