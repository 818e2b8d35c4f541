/*
 * Ability asset that, when CheckCards runs, hits up to nbCards opponent creatures with
 * -ConstantValue through UpdateLife and then returns one of the owner's non-Ability board cards to
 * its owner's hand. Targets come from ItemsGenerator's cards list, or, when that list is empty,
 * from every creature returnAllCreature(-1) yields, in ascending CardRank. The return updates the
 * local zone lists, calls MoveCard on the effect solver, swaps the board view for a new hand view
 * tweened into place, and lays out board and hand again. checkAbilities lets it fire only while
 * both boards hold cards.
 */
using CCGKit;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "IronBoomerang", menuName = "CreatureAbility/IronBoomerang")]
public class IronBoomerang : CreatureAbilities
{
    /// <summary>
    /// Cap on opponent cards passed -ConstantValue; only cards whose Life is above zero count
    /// toward it.
    /// </summary>
    public int nbCards;
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard, int handzoneCard = 0)
    {
        List<BoardCreature> boardCreature;
        boardCreature = ItemsGenerator.instance.cards;
        // An empty generator list falls back to all creatures in ascending CardRank, so the
        // lowest-ranked opponent cards are hit first.
        if (boardCreature.Count == 0)
        {
            if (ItemsGenerator.instance.returnAllCreature(-1).Count > 0)
            {
                List<BoardCreature> boardCreatures = ItemsGenerator.instance.returnAllCreature(-1);
                boardCreatures.Sort(
                          (BoardCreature x, BoardCreature y) => { return x.CardRank.CompareTo(y.CardRank); });
                boardCreature = boardCreatures;
            }
        }

        int decreaseNb = 0;
        foreach (BoardCreature boardCreatureCard in boardCreature)
        {
            if (opponentCards.Contains(boardCreatureCard))
            {
                // Tested before the change, so exactly nbCards cards are hit; with nbCards 2 and
                // three live opponent cards, the loop stops at the third.
                if (decreaseNb >= nbCards)
                {
                    break;
                }
                // Cards at zero Life or below are passed over and do not use up the nbCards count.
                if (boardCreatureCard.card.namedStats["Life"].effectiveValue > 0)
                {
                    UpdateLife(-ConstantValue, boardCreatureCard.card, creature.card);
                    decreaseNb++;
                }
            }
        }

        // Sorts the caller's list in place by ascending CardRank, so ownerCard[0] and the Creature
        // search below both see the lowest rank first.
        ownerCard.Sort((BoardCreature x, BoardCreature y) => { return x.CardRank.CompareTo(y.CardRank); });
        if (ownerCard.Count > 0)
        {
            int turningplayerid;
            // The id passed to MoveCard is the local player's net id when the owner's first card
            // is the player's, otherwise the net id of the other entry in the game state's player
            // list.
            if (ownerCard[0]._cardOwner == CardOwner.Player)
            {
                turningplayerid = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].playernetId;
            }
            else
            {
                turningplayerid = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].gameState.players.Find(
                                                  x => x.netId != OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].playernetId).netId;
            }

            // A random pick that is a Creature is swapped for the first Creature in rank order; a
            // non-Creature pick is kept.
            BoardCreature boardCreatureCard = ownerCard[UnityEngine.Random.Range(0, ownerCard.Count)];
            if (boardCreatureCard.card.cardType.name == "Creature")
            {
                foreach (BoardCreature boardCreaturesCard in ownerCard)
                {
                    if (boardCreaturesCard.card.cardType.name == "Creature")
                    {
                        boardCreatureCard = boardCreaturesCard;
                        break;
                    }
                }
            }
            // Ability cards are never returned to hand; when the pick is one, nothing is moved but
            // the method still returns true if the board list is non-empty. Nor is a card returned
            // to a full hand: the server's MoveCard refuses it, so it stays on the board here too.
            DemoHumanPlayer localPlayer = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
            // The opponent's hand is measured by the tracked opponentHandSize, the player's by the
            // Hand zone count; both are compared with the player's Hand maxCards.
            int handSize = boardCreatureCard._cardOwner == CardOwner.Opponent ? localPlayer.opponentHandSize : localPlayer.playerInfo.namedZones["Hand"].numCards;
            if (boardCreatureCard.card.cardType.name != "Ability" && handSize < localPlayer.playerInfo.namedZones["Hand"].maxCards)
            {
                // Resets the first three stats' baseValue to originalValue, so the card goes to
                // hand with its original values for them.
                boardCreatureCard.card.stats[0].baseValue = boardCreatureCard.card.stats[0].originalValue;
                boardCreatureCard.card.stats[1].baseValue = boardCreatureCard.card.stats[1].originalValue;
                boardCreatureCard.card.stats[2].baseValue = boardCreatureCard.card.stats[2].originalValue;

                if (boardCreatureCard._cardOwner == CardOwner.Opponent)
                {
                    // The local Hand and Board lists are changed before MoveCard, so they already
                    // reflect the move.
                    OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].opponentInfo.namedZones["Hand"].cards.Add(boardCreatureCard.card);
                    OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].opponentInfo.namedZones["Board"].cards.Remove(boardCreatureCard.card);

                    OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].effectSolver.MoveCard(turningplayerid, boardCreatureCard.card, "Board", "Hand");
                    // The new view is created where the board view stands, so the tween below
                    // moves it from the board toward the opponent hand.
                    GameObject opponentHandCardView = Instantiate(OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].opponentCardPrefab, boardCreatureCard.gameObject.transform.position, Quaternion.identity);


                    OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].NewArrangmentOpponent(boardCreatureCard);
                    if (boardCreatureCard.gameObject != null) boardCreatureCard.GetDestroy();
                    OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].RearrangeTopBoard();

                    opponentHandCardView.transform.SetParent(GameUI.Instance.opponentHandCardsParent);
                    // After the 0.5 second move the opponent hand is laid out again, by then
                    // including the view added to opponentHandCards below.
                    opponentHandCardView.transform.DOMove(GameUI.Instance.opponentHandCardsParent.position, 0.5f).OnComplete(() =>
                    {
                        OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].RearrangeOpponentHand();
                    });

                    Debug.Log("Opponent Card added from iron boomrang");
                    OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].opponentHandCards.Add(opponentHandCardView);
                    // Returns at once; the player branch instead falls through to the count check
                    // at the end.
                    return true;
                }
                else
                {

                    OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].playerInfo.namedZones["Hand"].cards.Add(boardCreatureCard.card);
                    OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].playerInfo.namedZones["Board"].cards.Remove(boardCreatureCard.card);
                    OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].effectSolver.MoveCard(turningplayerid, boardCreatureCard.card, "Board", "Hand");

                    // The player's copy is a full card view given a HandCard component that points
                    // at the local player and the scene's PlayerBoard object.
                    GameObject handCardView = Instantiate(OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].creatureCardViewPrefab, boardCreatureCard.gameObject.transform.position, Quaternion.identity);

                    HandCard handCard = handCardView.AddComponent<HandCard>();
                    handCard.ownerPlayer = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
                    handCard.boardZone = GameObject.Find("PlayerBoard");

                    CardView cardView = handCardView.GetComponent<CardView>();
                    cardView.PopulateWithInfo(boardCreatureCard.card);

                    DemoHumanPlayer demoHumanPlayer = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
                    // Inserted before the first card with a strictly higher manaCost, so equal
                    // costs go after existing ones; with costs 1, 3, 5 and a returned cost of 3,
                    // the index is 2.
                    int cardPositionIndex = demoHumanPlayer.playerHandCards.Count; //as Last as possible
                    for (int i = 0; i < demoHumanPlayer.playerHandCards.Count; i++)
                    {
                        if (cardView.manaCost < demoHumanPlayer.playerHandCards[i].manaCost)
                        {
                            cardPositionIndex = i;
                            break;
                        }
                    }
                    demoHumanPlayer.playerHandCards.Insert(cardPositionIndex, cardView);
                    OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].NewArrangmentPlayer(boardCreatureCard);
                    if (boardCreatureCard.gameObject != null) boardCreatureCard.GetDestroy();
                    OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].RearrangeBottomBoard();
                    handCardView.transform.SetParent(GameUI.Instance.playerHandCardsParent);
                    handCardView.transform.DOMove(GameUI.Instance.playerHandCardsParent.position, 0.5f).OnComplete(() =>
                    {
                        OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].RearrangeHand();
                    });
                    demoHumanPlayer.CallingfromIronBoomrang();
                }
            }
        }

        // The result depends only on whether the target list was empty, not on whether a card was
        // hit or returned.
        if (boardCreature.Count == 0)
        {
            return false;
        }
        return true;
    }

    public override bool checkAbilities(int currentBoardZoneCount, int opponentBoardZoneCount)
    {
        if (currentBoardZoneCount > 0 && opponentBoardZoneCount > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
