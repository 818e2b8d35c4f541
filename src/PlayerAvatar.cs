/*
 * Lets a player avatar be picked by the targeting arrow, either when a collider whose parent
 * carries a TargetingArrow enters this avatar's 2D trigger or when OnPlayerColliderEnter is called
 * directly. In both paths the current online game type decides whether selection is allowed, while
 * leaving always unselects. The required Collider2D delivers the trigger callbacks.
 */
using CCGKit;
using System.Linq;
using UnityEngine;

[SelectionBase]
[RequireComponent(typeof(Collider2D))]
public class PlayerAvatar : MonoBehaviour
{
	public PlayerInfo playerInfo;

	public bool IsBottom;

    /// <summary>
    /// Side index: 0 for the bottom avatar, 1 for the other.
    /// </summary>
    public int index
    {
        get
        {
            if (IsBottom)
            {
            return 0;
            }else
            {
              return 1;
            }
        }

    }

    /// <summary>
    /// Scans every Player in the scene and returns the first one flagged human, or null when there
    /// is none.
    /// </summary>
    Player GetTargetPlayer()
	{
        Player[] players = FindObjectsOfType<Player>();
        
        if(IsBottom)
        {
            foreach (var player in players)
            {
                if(player.isHuman)
                {
                    return player;
                }
            }
        }
        else
        {
            foreach (var player in players)
            {
                if(player.isHuman)
                {
                    return player;
                }
            }
        }


         

        return null;
    }

    void OnTriggerEnter2D(Collider2D collider)
	{
        
        if (collider.transform.parent != null)
        {

            var targettingArrow = collider.transform.parent.GetComponent<TargetingArrow>();
            if (targettingArrow != null)
            {
                // In GameType2 the avatar can be selected only while the opponent's board zone
                // holds no cards at all.
                if (OnlineMultiplayerManager.currentType == OnlineMultiplayerManager.GameType.GameType2 &&
                    FindObjectOfType<DemoHumanPlayer>().opponentBoardZone.cards.Count <= 0)
                {
                    targettingArrow.OnPlayerSelected(this);
                }
                else if (OnlineMultiplayerManager.currentType == OnlineMultiplayerManager.GameType.GameType3)
                {
                    // In GameType3 only creatures block targeting: a board holding two
                    // non-creature cards and no card whose type is named Creature still allows
                    // selection.
                    if (FindObjectOfType<DemoHumanPlayer>().opponentBoardZone.cards
                            .Find(x => x.cardType.name == "Creature") == null)
                    {
                        targettingArrow.OnPlayerSelected(this);
                    }
                }


                // A separate check rather than part of the chain above: in Player1 mode selection
                // is always allowed.
                if (OnlineMultiplayerManager.currentType == OnlineMultiplayerManager.GameType.Player1)
                {

                    targettingArrow.OnPlayerSelected(this);

                }
            }


        }

       
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        
        if (collider.transform.parent != null)
        {

            var targetingArrow = collider.transform.parent.GetComponent<TargetingArrow>();

            if (targetingArrow != null)
            {
                // Unselecting needs no game-type check, so leaving is always reported to the
                // arrow.
                targetingArrow.OnPlayerUnselected(this);
            }
        }
       
        

    }

    public void OnPlayerColliderEnter()
    {
        // Same rules as the trigger path, but the arrow is found by a scene search instead of
        // through a collider.
        var targetingArrow = FindObjectOfType<TargetingArrow>();

        if (targetingArrow != null)
        {
            if (OnlineMultiplayerManager.currentType == OnlineMultiplayerManager.GameType.GameType2 &&
                    FindObjectOfType<DemoHumanPlayer>().opponentBoardZone.cards.Count <= 0)
            {
                targetingArrow.OnPlayerSelected(this);
            }
            else if (OnlineMultiplayerManager.currentType == OnlineMultiplayerManager.GameType.GameType3)
            {
                if (FindObjectOfType<DemoHumanPlayer>().opponentBoardZone.cards
                        .Find(x => x.cardType.name == "Creature") == null)
                {
                    targetingArrow.OnPlayerSelected(this);
                }
            }


            if (OnlineMultiplayerManager.currentType == OnlineMultiplayerManager.GameType.Player1)
            {
                targetingArrow.OnPlayerSelected(this);
            }
            
        }
    }
    public void OnPlayerColliderExit()
    {
        var targetingArrow = FindObjectOfType<TargetingArrow>();

        if (targetingArrow != null)
        {
            targetingArrow.OnPlayerUnselected(this);
        }
    }


   
}
