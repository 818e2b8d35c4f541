/*
 * Keeps the state icons shown on each card, for the player and the opponent, in fixed slots bound
 * to a card through CardInstanceID, with -1 marking a free slot. AddCard claims the first free
 * slot, SetCardStateIcon and RemoveCardState fill or empty one icon entry in a card's advantage or
 * disadvantage row, and ClearCardIcon frees a card's slot and shifts following cards up. Every
 * icon change also updates that entry's StateIconPopup so a click shows matching text. Icons,
 * IconNames, StateName and IconInfo are parallel lists: a state's position in IconNames picks its
 * sprite, name and description.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Fusion;

public class StateHandler : MonoBehaviour
{
    /// <summary>
    /// Player's card slots in display order; AddCard fills the first free one and ClearCardIcon
    /// shifts cards toward the front.
    /// </summary>
    [SerializeField] public List<CardIconStates> PlayerStates;
    /// <summary>
    /// Opponent's card slots, handled by the same rules as PlayerStates.
    /// </summary>
    [SerializeField] public List<CardIconStates> OpponentPlayerStates;
    /// <summary>
    /// Sprites per state, indexed by the state's position in IconNames.
    /// </summary>
    [SerializeField]
    [Header("Icons")]
    public List<Sprite> Icons;

    /// <summary>
    /// Lookup table: the index of a StateIcons value here selects the entry in Icons, StateName and
    /// IconInfo, so all four lists must line up.
    /// </summary>
    [SerializeField] public List<StateIcons> IconNames;
    /// <summary>
    /// Description text for the popup; in ClearCardIcon the last entry, with the matching StateName
    /// entry, is used for states missing from IconNames.
    /// </summary>
    [SerializeField] public List<string> IconInfo;
    [SerializeField] public List<string> StateName;

    /// <summary>
    /// Empties every icon entry on both sides: popup text cleared, sprite removed, state set to
    /// None. CardInstanceID is left at its serialized value.
    /// </summary>
    public void Start()
    {
        for (int i = 0; i < PlayerStates.Count; i++)
        {
            for (int j = 0; j < PlayerStates[i].AdvantageStateIcons.Count; j++)
            {
                PlayerStates[i].AdvantageStateIcons[j].stateIconImage.gameObject.GetComponent<StateIconPopup>().RemoveStateInfo();
                PlayerStates[i].AdvantageStateIcons[j].stateIconImage.sprite = null;
                PlayerStates[i].AdvantageStateIcons[j].stateIcon = StateIcons.None;
            }

            for (int k = 0; k < PlayerStates[i].DisadvantageStateIcons.Count; k++)
            {
                PlayerStates[i].DisadvantageStateIcons[k].stateIconImage.gameObject.GetComponent<StateIconPopup>().RemoveStateInfo();
                PlayerStates[i].DisadvantageStateIcons[k].stateIconImage.sprite = null;
                PlayerStates[i].DisadvantageStateIcons[k].stateIcon = StateIcons.None;
            }
        }

        for (int i = 0; i < OpponentPlayerStates.Count; i++)
        {
            for (int j = 0; j < OpponentPlayerStates[i].AdvantageStateIcons.Count; j++)
            {
                OpponentPlayerStates[i].AdvantageStateIcons[j].stateIconImage.gameObject.GetComponent<StateIconPopup>().RemoveStateInfo();
                OpponentPlayerStates[i].AdvantageStateIcons[j].stateIconImage.sprite = null;
                OpponentPlayerStates[i].AdvantageStateIcons[j].stateIcon = StateIcons.None;
            }

            for (int k = 0; k < OpponentPlayerStates[i].DisadvantageStateIcons.Count; k++)
            {
                OpponentPlayerStates[i].DisadvantageStateIcons[k].stateIconImage.gameObject.GetComponent<StateIconPopup>().RemoveStateInfo();
                OpponentPlayerStates[i].DisadvantageStateIcons[k].stateIconImage.sprite = null;
                OpponentPlayerStates[i].DisadvantageStateIcons[k].stateIcon = StateIcons.None;
            }
        }
    }
    /// <summary>
    /// Empties the first slot bound to CardId on the chosen side, then compacts: each following
    /// slot takes the card and icons of the slot after it, and a slot whose successor is free or
    /// absent is emptied. Example with slots A, B, C, free: clearing B copies C into index 1,
    /// empties index 2 because index 3 is free, then empties index 3, giving A, C, free, free.
    /// </summary>
    public void ClearCardIcon(bool isPlayer, int CardId)
    {
        List<CardIconStates> targetState;
        if (isPlayer)
        {
            targetState = PlayerStates;
        }
        else
        {
            targetState = OpponentPlayerStates;
        }

        // Stays -1 when CardId is not on this side, so the early return below leaves every slot
        // untouched.
        int FoundIndex = -1;
        for (int i = 0; i < targetState.Count; i++)
        {
            if (targetState[i].CardInstanceID == CardId)
            {
                FoundIndex = i;
                foreach(CardStateData card in targetState[i].AdvantageStateIcons)
                {
                    card.stateIconImage.gameObject.GetComponent<StateIconPopup>().RemoveStateInfo();
                    card.stateIconImage.sprite = null;
                    card.stateIcon = StateIcons.None;
                }

                foreach (CardStateData card in targetState[i].DisadvantageStateIcons)
                {
                    card.stateIconImage.gameObject.GetComponent<StateIconPopup>().RemoveStateInfo();
                    card.stateIconImage.sprite = null;
                    card.stateIcon = StateIcons.None;
                }

                // Marks the slot free; the compaction below overwrites it if the next slot holds a
                // card.
                targetState[i].CardInstanceID = -1;
                break;
            }
        }
        if (FoundIndex < 0)
        {
            return;
        }
        // Runs from the cleared slot to the last one; each step either pulls slot i+1 into slot i
        // or empties slot i.
        for (int i = FoundIndex; i < targetState.Count; i++)
        {
            if (i + 1 < targetState.Count)
            {
                if(targetState[i + 1].CardInstanceID != -1)
                {
                    targetState[i].CardInstanceID = targetState[i + 1].CardInstanceID;

                    // Indexes slot i+1 with j bounded by slot i's count, so adjacent slots need
                    // the same number of advantage entries.
                    for (int j = 0; j < targetState[i].AdvantageStateIcons.Count; j++)
                    {
                        targetState[i].AdvantageStateIcons[j].stateIconImage.sprite = targetState[i+1].AdvantageStateIcons[j].stateIconImage.sprite;
                        targetState[i].AdvantageStateIcons[j].stateIcon = targetState[i + 1].AdvantageStateIcons[j].stateIcon;
                        // Popup text is not copied from the source slot, so it is rebuilt from the
                        // copied state: its IconNames position picks StateName and IconInfo, and a
                        // state absent from IconNames uses the last IconInfo index for both lists.
                        int iconindex = IconNames.FindIndex(x => x == targetState[i].AdvantageStateIcons[j].stateIcon);
                        if (iconindex < 0)
                        {
                            iconindex = IconInfo.Count - 1;
                        }
                        targetState[i].AdvantageStateIcons[j].stateIconImage.gameObject.GetComponent<StateIconPopup>().SetStateInfo(StateName[iconindex], IconInfo[iconindex]);
                    }

                    // Same copy and text rebuild for the disadvantage row, with the same
                    // requirement on matching entry counts.
                    for (int j = 0; j < targetState[i].DisadvantageStateIcons.Count; j++)
                    {
                        targetState[i].DisadvantageStateIcons[j].stateIconImage.sprite = targetState[i + 1].DisadvantageStateIcons[j].stateIconImage.sprite;
                        targetState[i].DisadvantageStateIcons[j].stateIcon = targetState[i + 1].DisadvantageStateIcons[j].stateIcon;
                        int iconindex = IconNames.FindIndex(x => x == targetState[i].DisadvantageStateIcons[j].stateIcon);
                        if (iconindex < 0)
                        {
                            iconindex = IconInfo.Count - 1;
                        }
                        targetState[i].DisadvantageStateIcons[j].stateIconImage.gameObject.GetComponent<StateIconPopup>().SetStateInfo(StateName[iconindex], IconInfo[iconindex]);
                    }

                }else
                {
                    // The next slot is free, so this slot becomes the end of the shifted run and
                    // is emptied.
                    targetState[i].CardInstanceID = -1;

                    for (int j = 0; j < targetState[i].AdvantageStateIcons.Count; j++)
                    {
                        targetState[i].AdvantageStateIcons[j].stateIconImage.gameObject.GetComponent<StateIconPopup>().RemoveStateInfo();
                        targetState[i].AdvantageStateIcons[j].stateIconImage.sprite = null;
                        targetState[i].AdvantageStateIcons[j].stateIcon = StateIcons.None;
                    }

                    for (int k = 0; k < targetState[i].DisadvantageStateIcons.Count; k++)
                    {
                        targetState[i].DisadvantageStateIcons[k].stateIconImage.gameObject.GetComponent<StateIconPopup>().RemoveStateInfo();
                        targetState[i].DisadvantageStateIcons[k].stateIconImage.sprite = null;
                        targetState[i].DisadvantageStateIcons[k].stateIcon = StateIcons.None;
                    }
                }
            }else
            {
                // The last slot has no successor; after a shift its card already sits one slot
                // earlier, so it is emptied.
                targetState[i].CardInstanceID = -1;

                for (int j = 0; j < targetState[i].AdvantageStateIcons.Count; j++)
                {
                    targetState[i].AdvantageStateIcons[j].stateIconImage.gameObject.GetComponent<StateIconPopup>().RemoveStateInfo();
                    targetState[i].AdvantageStateIcons[j].stateIconImage.sprite = null;
                    targetState[i].AdvantageStateIcons[j].stateIcon = StateIcons.None;
                }

                for (int k = 0; k < targetState[i].DisadvantageStateIcons.Count; k++)
                {
                    targetState[i].DisadvantageStateIcons[k].stateIconImage.gameObject.GetComponent<StateIconPopup>().RemoveStateInfo();
                    targetState[i].DisadvantageStateIcons[k].stateIconImage.sprite = null;
                    targetState[i].DisadvantageStateIcons[k].stateIcon = StateIcons.None;
                }
            }
        }
    }

    /// <summary>
    /// Binds CardId to the first free slot on the chosen side; when no slot is free nothing
    /// changes. Ids are not checked for duplicates, so adding the same id twice takes two slots.
    /// </summary>
    public void AddCard(bool isPlayer,int CardId)
    {
        List<CardIconStates> targetState;
        if (isPlayer)
        {
            targetState = PlayerStates;
        }
        else
        {
            targetState = OpponentPlayerStates;
        }

        foreach (var item in targetState)
        {
            if(item.CardInstanceID == -1)
            {
                item.CardInstanceID = CardId;
                break;
            }
        }
    }

    /// <summary>
    /// Shows SetIcon in the card's advantage or disadvantage row by filling the first entry whose
    /// state is None. Nothing changes if the row already holds SetIcon or has no None entry left.
    /// </summary>
    public void SetCardStateIcon(bool isPlayer, int CardId, StateIcons SetIcon, bool isAdvantage)
    {
        if(SetIcon == StateIcons.None)
        {
            Debug.LogError("StateIcon has not been added");
            return;
        }
        
        _ = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];

        List<CardIconStates> targetState = new List<CardIconStates>();
        List<CardStateData> targetIcon;


        bool target = false;

        // Checks whether CardId is bound on either side; target records only whether it was found.
        for (int i = 0; i < PlayerStates.Count; i++)
        {
            if (PlayerStates[i].CardInstanceID == CardId)
            {
                targetState = PlayerStates;
                target = true;
                
                break;
            }
            
        }

        if (!target)
        {
            for (int i = 0; i < OpponentPlayerStates.Count; i++)
            {
                if (OpponentPlayerStates[i].CardInstanceID == CardId)
                {
                    targetState = OpponentPlayerStates;
                    target = true;
                    break;
                }
                

            }
        }
        
        
        // The side searched below comes from isPlayer; the lookup above only decides whether to go
        // on.
        if (isPlayer)
        {
            targetState = PlayerStates;
        }
        else
        {
            targetState = OpponentPlayerStates;
        }

        // CardId is bound on neither side, so there is nothing to mark.
        if (!target)
        {
            return;
        }

        
       
        if (targetState == null)
        {
            return;
        }
        
        if (targetState.Count <= 0)
        {
            return;
        }
        
        foreach (var cardState in targetState)
        {
            if(cardState.CardInstanceID != -1)
            {
                if (cardState.CardInstanceID == CardId)
                {
                    if (isAdvantage)
                    {
                        targetIcon = cardState.AdvantageStateIcons;
                    }
                    else
                    {
                        targetIcon = cardState.DisadvantageStateIcons;
                    }

                    // Duplicate guard: a state already present in this row is not added a second
                    // time.
                    foreach (var item in targetIcon)
                    {
                        if (item.stateIcon != StateIcons.None)
                        {
                            if (item.stateIcon == SetIcon)
                            {
                                return;
                            }
                        }
                    }

                    // Takes the first None entry; the row length caps how many states it can show,
                    // and a state arriving when every entry is filled is dropped without a log.
                    foreach (var item in targetIcon)
                    {
                        if (item.stateIcon == StateIcons.None)
                        {
                            // SetIcon's position in IconNames selects the name, description and
                            // sprite; for example, index 2 uses StateName[2], IconInfo[2] and
                            // Icons[2].
                            int iconindex = IconNames.FindIndex(x => x == SetIcon);
                            item.stateIconImage.gameObject.GetComponent<StateIconPopup>().SetStateInfo(StateName[iconindex], IconInfo[iconindex]);
                            item.stateIconImage.sprite = Icons[iconindex];
                            item.stateIcon = SetIcon;
                            return;
                        }
                    }
                    
                }
            }

        }
    }
    /// <summary>
    /// Removes one state from a card's advantage or disadvantage row on the chosen side; a None
    /// state or a card not bound on that side returns without change.
    /// </summary>
    public void RemoveCardState(int CardId, bool isPlayer, bool isAdvantageState, StateIcons removeStateName)
    {
        if (removeStateName == StateIcons.None)
        {
            return;
        }

        List<CardIconStates> target;


        if (isPlayer)
        {
            target = PlayerStates;
        }
        else
        {
            target = OpponentPlayerStates;
        }
        CardIconStates tempCardState = null;



        // Takes the first slot bound to CardId, logging each slot passed over.
        foreach (CardIconStates cardState in target)
        { 
            if (cardState.CardInstanceID == CardId)
            {
                tempCardState = cardState;
                break;
            }
            else
            {
                Debug.Log(" No Match tempCardState ID =" + cardState.CardInstanceID.ToString() + "card id to match=" + CardId.ToString());
            }
        }

        if(tempCardState == null)
        {
            return;
        }

        // Only the first entry holding the state is cleared; SetCardStateIcon keeps each state at
        // most once per row.
        if (isAdvantageState)
        {
            
            int foundIndex = -1;
            for (int i = 0; i < tempCardState.AdvantageStateIcons.Count; i++)
            {
                if(tempCardState.AdvantageStateIcons[i].stateIcon == removeStateName)
                {
                    Debug.Log("Card state matched" + tempCardState.AdvantageStateIcons[i].stateIcon.ToString() + "required state=" + removeStateName.ToString());
                    foundIndex = i;
                    break;
                }
                else
                {
                    Debug.Log("Card state does not match" + tempCardState.AdvantageStateIcons[i].stateIcon.ToString() + "required state=" + removeStateName.ToString());
                }
            }


            if (foundIndex < 0)
            {
                Debug.LogError("Card State not found");
                return;
            }

            // Frees the entry for reuse by SetCardStateIcon; other entries are not shifted, so the
            // row can keep a gap where this icon was.
            tempCardState.AdvantageStateIcons[foundIndex].stateIconImage.sprite = null;
            tempCardState.AdvantageStateIcons[foundIndex].stateIcon = StateIcons.None;
            tempCardState.AdvantageStateIcons[foundIndex].stateIconImage.gameObject.GetComponent<StateIconPopup>().RemoveStateInfo();
        }
        else
        {
            int foundIndex = -1;
            for (int i = 0; i < tempCardState.DisadvantageStateIcons.Count; i++)
            {
                if (tempCardState.DisadvantageStateIcons[i].stateIcon == removeStateName)
                {
                    foundIndex = i;
                    break;
                }
                else
                {
                    Debug.Log("Card state does not match" + tempCardState.DisadvantageStateIcons[i].stateIcon.ToString() + "required state=" + removeStateName.ToString());
                }
            }
            // The state is not in the disadvantage row; this branch returns without an error log.
            if (foundIndex < 0)
            {
                return;
            }

            tempCardState.DisadvantageStateIcons[foundIndex].stateIconImage.sprite = null;
            tempCardState.DisadvantageStateIcons[foundIndex].stateIcon = StateIcons.None;
            tempCardState.DisadvantageStateIcons[foundIndex].stateIconImage.gameObject.GetComponent<StateIconPopup>().RemoveStateInfo();
        }

    }

}
/// <summary>
/// One card slot: the bound card id plus its two rows of icon entries.
/// </summary>
[System.Serializable]
public class CardIconStates
{
    [SerializeField] public List<CardStateData> AdvantageStateIcons;
    [SerializeField] public List<CardStateData> DisadvantageStateIcons;
    /// <summary>
    /// -1 marks the slot as free; AddCard claims only slots holding it.
    /// </summary>
    [SerializeField] public int CardInstanceID = -1;
}
/// <summary>
/// One icon position in a row; a stateIcon of None means empty. The renderer's GameObject needs a
/// StateIconPopup, because every change fetches it with GetComponent.
/// </summary>
[System.Serializable]
public class CardStateData
{
    [SerializeField] public SpriteRenderer stateIconImage;
    [SerializeField] public StateIcons stateIcon;
}
