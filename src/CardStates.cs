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
    /// Shared base for both state holders. isPlayable belongs to this object, and the packets copy
    /// its value.
    /// </summary>
    public bool isPlayable=true;

    public int cardLuck;
    public int cardEvasion;
    protected bool StateChangeOver(float SuccessRate,float luckValue)
    {
        // Rates are percentages and luck adds to them: 40 rate plus 10 luck gives a 0.5 chance. A
        // total of 100 or more always succeeds.
        if(UnityEngine.Random.Range(0f,1f)<(SuccessRate+luckValue)/100f)
        {
            return true;
        }
        return false;
    }
    protected void SetLuck(RuntimeCard targetCard,int targetVal)
    {
        // Luck is stored on the target's disadvantage states whichever holder makes the call.
        targetCard.cardDisadvantageStates.cardLuck += targetVal; 
    }

    /// <summary>
    /// Logs the packet in EventlistP1 under the current sequence id, then sends the same packet to
    /// every mapped player, including the invoker's owner.
    /// </summary>
    protected void SendCardState(CardEffectState data)
    {
        Debug.Log("Sending Message to Client");
        EventData DATA = new EventData();
        DATA.obj = JsonConvert.SerializeObject(data);
        DATA.eventcode = OnlineMultiplayerManager.Instance.OnActivateAbility;
        DATA.eventSquenceId = GameEventManager.eventSquenceId;
        // The packet is serialized twice. obj holds the payload JSON, and the whole envelope is
        // serialized again for each RPC.
        GameEventManager.EventlistP1.Add(DATA);
        foreach (var p in ServerRunnerManager.Instance._playerMap.Values)
        {
            p.gameObject.GetComponent<ServerRpcManager>().Rpc_OnCardStateUpdate(JsonConvert.SerializeObject(DATA));

        
        }
    }
    protected List<RuntimeCard> GetRandomCards(RuntimeCard invokerCard,int affectCardCount)
    {
        Debug.Log("GetRandomCards Invoked");
        List<RuntimeCard> TargetList = new List<RuntimeCard>();
        List<RuntimeCard> invokerCardList = invokerCard.ownerPlayer.namedZones["Board"].cards;
        Debug.Log("InvokerCardList count=" + invokerCardList.Count);
        int count = 0;
        // The count is capped at board size minus one so the loop can always find enough cards
        // other than the invoker. Picks are drawn with replacement, so the same ally can be chosen
        // more than once.
        if (invokerCardList.Count > 1)
        {
            if (affectCardCount > invokerCardList.Count - 1)
            {
                affectCardCount = invokerCardList.Count-1;
            }
            int tempCounter = 0;
            // If affectCardCount is zero or negative, nothing is picked and an empty list is
            // returned.
            while (count < affectCardCount)
            {
                tempCounter = UnityEngine.Random.Range(0, invokerCardList.Count);
                if (invokerCardList[tempCounter] != invokerCard)
                {
                    TargetList.Add(invokerCardList[tempCounter]);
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
    public bool AvoideChance()
    {
        
        float val = UnityEngine.Random.Range(0f, 1f);
        Debug.Log("Chance was="+val);
        // Returns true with about a 50% chance.
        if (val >= 0.5)
        {
            return true;
        }
        return false;
    }
    public CardEffectState Cardinteractability(RuntimeCard targetCard, CardEffectState tempData,bool playable=false)
    {
        isPlayable = playable;
        Debug.Log("Cardinteractability  Invoked");
        tempData.isPlayable = isPlayable;
        return tempData;
    }
    /// <summary>
    /// Any argument left out is sent as null or zero. Callers pass the arrays by position, so the
    /// order here decides what clients read.
    /// </summary>
    public void SetAbilityData(int playerID, int CardId,string abilityName, int targetPlayerId=-1,int[] targetCardIds = null,int[] invokerCardIds=null, int[] healVals=null,int[] damageVals=null,int[] attackVals=null,int invokerMana = 0,int targetMana = 0,int invokerHp = 0,int targetHp = 0)
    {

        Debug.Log("Preparing Data to be sent to Client");
        AbilityData Example = new AbilityData();
        Example.invokerPlayerId = playerID;
        Example.invokerCardInstanceId = CardId;
        Example.AbilityName = abilityName;
        Example.invokerCardsInstanceId = invokerCardIds;
        Example.targetCardsInstanceId = targetCardIds;
        Example.healVal = healVals;
        Example.damageVal = damageVals;
        Example.attackVal = attackVals;
        Example.invokerMana = invokerMana;
        Example.targetMana = targetMana;
        Example.invokerHP = invokerHp;
        Example.targetHP = targetHp;
        Example.targetPlayerId = targetPlayerId;
        SendRPC(Example);
    }
    void SendRPC(AbilityData data)
    {
        Debug.Log("Card Abilty RPC Created");
        EventData DATA = new EventData();
        DATA.obj = JsonConvert.SerializeObject(data);
        // This uses the Server event code, while SendCardState uses the OnlineMultiplayerManager
        // one.
        DATA.eventcode = Server.Instance.OnActivateAbility;
        DATA.eventSquenceId = GameEventManager.eventSquenceId;
        GameEventManager.EventlistP1.Add(DATA);
        foreach (var p in ServerRunnerManager.Instance._playerMap.Values)
        {
            Debug.Log("TempObject=" + p.Name);
            p.gameObject.GetComponent<ServerRpcManager>().Rpc_OnCardUpdate(JsonConvert.SerializeObject(DATA));
            Debug.Log("Is it ending??");
        }
    }
}
