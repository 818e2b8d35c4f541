/*
 * Base class for card state holders, giving them shared server-side tools: percentage rolls,
 * random ally selection, the isPlayable flag and two broadcast paths. SendCardState carries a
 * CardEffectState and SendRPC carries an AbilityData. Both wrap the payload as JSON in an
 * EventData, append it to GameEventManager.EventlistP1 under the current sequence id, and send it
 * by RPC to every player in the server runner's player map. SetAbilityData is the public way into
 * SendRPC, filling the AbilityData from its arguments.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using CCGKit;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class CardStates
{
    /// <summary>
    /// Shared by every card using this state object; Cardinteractability overwrites it and copies
    /// it into outgoing data.
    /// </summary>
    public bool isPlayable=true;

    public int cardLuck;
    public int cardEvasion;
    /// <summary>
    /// Both arguments are percentages that are added: SuccessRate 30 and luckValue 10 succeed when
    /// the roll is below 0.4, about 40 percent of the time.
    /// </summary>
    protected bool StateChangeOver(float SuccessRate,float luckValue)
    {
        if(UnityEngine.Random.Range(0f,1f)<(SuccessRate+luckValue)/100f)
        {
            return true;
        }
        return false;
    }
    protected void SetLuck(RuntimeCard targetCard,int targetVal)
    {
        // Changes the luck on the target card's disadvantage states, not this object's cardLuck; a
        // negative targetVal lowers it.
        targetCard.cardDisadvantageStates.cardLuck += targetVal; 
    }

    protected void SendCardState(CardEffectState data)
    {
        Debug.Log("Sending Message to Client");
        EventData eventData = new EventData();
        eventData.obj = JsonConvert.SerializeObject(data);
        eventData.eventcode = OnlineMultiplayerManager.Instance.OnActivateAbility;
        // The current sequence id is copied; this method does not advance it.
        eventData.eventSquenceId = GameEventManager.eventSquenceId;
        GameEventManager.EventlistP1.Add(eventData);
        foreach (var p in ServerRunnerManager.Instance._playerMap.Values)
        {
            // The EventData is serialized again for each player, with the payload already a JSON
            // string inside it.
            p.gameObject.GetComponent<ServerRpcManager>().Rpc_OnCardStateUpdate(JsonConvert.SerializeObject(eventData));

        
        }
    }
    protected List<RuntimeCard> GetRandomCards(RuntimeCard invokerCard,int affectCardCount)
    {
        Debug.Log("GetRandomCards Invoked");
        List<RuntimeCard> TargetList = new List<RuntimeCard>();
        List<RuntimeCard> invokerCardList = invokerCard.ownerPlayer.namedZones["Board"].cards;
        Debug.Log("InvokerCardList count=" + invokerCardList.Count);
        int count = 0;
        // With one card or none on the board, the list holds just the invoker.
        if (invokerCardList.Count > 1)
        {
            // Capping at one less than the board size keeps the request within the number of other
            // cards: a board of 4 asked for 5 yields 3.
            if (affectCardCount > invokerCardList.Count - 1)
            {
                affectCardCount = invokerCardList.Count-1;
            }
            int randomIndex = 0;
            while (count < affectCardCount)
            {
                // Draws are independent, so the same ally can be chosen more than once, and a draw
                // of the invoker is discarded and redrawn. A count of zero or less returns an
                // empty list.
                randomIndex = UnityEngine.Random.Range(0, invokerCardList.Count);
                if (invokerCardList[randomIndex] != invokerCard)
                {
                    TargetList.Add(invokerCardList[randomIndex]);
                    count++;
                }
                
                
            }
        }
        else
        {
            Debug.Log("GetRandomCards  else called ");
            TargetList.Add(invokerCard);
        }
        Debug.Log("TargetList="+ TargetList);
        return TargetList;
    }
    protected void IncreaseCurrentEffect(RuntimeCard invokerCard)
    {
        invokerCard.currentEffectCreature++;
    }
    /// <summary>
    /// Returns true when the roll is at least 0.5, about half the time.
    /// </summary>
    public bool AvoideChance()
    {
        
        float chance = UnityEngine.Random.Range(0f, 1f);
        Debug.Log("Chance was="+chance);
        if (chance >= 0.5)
        {
            return true;
        }
        return false;
    }
    public CardEffectState Cardinteractability(RuntimeCard targetCard, CardEffectState tempData,bool playable=false)
    {
        // Defaults to false; ActionRestore passes true to make cards interactable again.
        isPlayable = playable;
        Debug.Log("Cardinteractability  Invoked");
        tempData.isPlayable = isPlayable;
        return tempData;
    }
    /// <summary>
    /// Arrays left null stay null in the payload; targetPlayerId defaults to -1 and the mana and HP
    /// values to 0.
    /// </summary>
    public void SetAbilityData(int playerID, int CardId,string abilityName, int targetPlayerId=-1,int[] targetCardIds = null,int[] invokerCardIds=null, int[] healVals=null,int[] damageVals=null,int[] attackVals=null,int invokerMana = 0,int targetMana = 0,int invokerHp = 0,int targetHp = 0)
    {

        Debug.Log("Preparing Data to be sent to Client");
        AbilityData abilityData = new AbilityData();
        abilityData.invokerPlayerId = playerID;
        abilityData.invokerCardInstanceId = CardId;
        abilityData.AbilityName = abilityName;
        abilityData.invokerCardsInstanceId = invokerCardIds;
        abilityData.targetCardsInstanceId = targetCardIds;
        abilityData.healVal = healVals;
        abilityData.damageVal = damageVals;
        abilityData.attackVal = attackVals;
        abilityData.invokerMana = invokerMana;
        abilityData.targetMana = targetMana;
        abilityData.invokerHP = invokerHp;
        abilityData.targetHP = targetHp;
        abilityData.targetPlayerId = targetPlayerId;
        SendRPC(abilityData);
    }
    void SendRPC(AbilityData data)
    {
        Debug.Log("Card Abilty RPC Created");
        EventData eventData = new EventData();
        eventData.obj = JsonConvert.SerializeObject(data);
        // Takes its event code from the Server instance, while SendCardState takes it from the
        // multiplayer manager.
        eventData.eventcode = Server.Instance.OnActivateAbility;
        eventData.eventSquenceId = GameEventManager.eventSquenceId;
        GameEventManager.EventlistP1.Add(eventData);
        foreach (var p in ServerRunnerManager.Instance._playerMap.Values)
        {
            Debug.Log("TempObject=" + p.Name);
            p.gameObject.GetComponent<ServerRpcManager>().Rpc_OnCardUpdate(JsonConvert.SerializeObject(eventData));
            Debug.Log("Is it ending??");
        }
    }
}
