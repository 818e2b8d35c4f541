/*
 * Holds one ability's dash-separated AbilityID and turns it, on each call to ParseAbilityID, into
 * a call on the invoker's creatureAbilities. Fields are read by position: target player, ability
 * system, content code, element code, a three-character area/count/target-number field, a success
 * integer, and a value field of two digits plus a type character. After parsing, a sign step and a
 * dispatch on system and content choose ChangeLifeCards, ChangeCardsBuff, ChangePlayerHealth or
 * ChangeMana. AbilityInteraction stands apart: it queues an interaction event and sends it to each
 * player object.
 */
using CCGKit;
using Fusion;
using Newtonsoft.Json;
using UnityEngine;

[System.Serializable]
public class IDAbility
{
    public string AbilityName = "";
    
    public string AbilityID;
    [TextArea]
    public string AbilityDescription;
    public TimeToUseAbilties timeToUseAbilties;
    public CardEffects cardEffect;
    public bool AbilityInvoked = false;

    public void ParseAbilityID(RuntimeCard InvokerCard, RuntimeCard TargetCard = null)
    {
        Debug.Log("ParseAbilityID Invoked");
        // This check runs before any parsing, so a card that cannot use abilities leaves no parse
        // logs or errors.
        if (!InvokerCard.creatureAbilities.CanUseAbility)
        {
            Debug.Log("Cannot use Ability due to state");
            return;
        }
        char[] delimiterChar = { '-' };

        Debug.Log("ID String="+AbilityID);
        // Indexes 0 to 6 are read below, and index 4 and index 6 must each hold at least three
        // characters.
        string[] SubString = AbilityID.Split(delimiterChar);

        AbilityTargetPlayer abilityTargetplayer;
        AbilitySystem abilitySystem;
        Element abilityElement = Element.None;
        AbilityContent abilityContent = AbilityContent.AB;
        AbilityCardEffectArea abilityCardEffectArea = AbilityCardEffectArea.B;
        int abilityDesignated;
        TargetNumber targetNumber = TargetNumber.N;
        int AbilitySuccess = 0;
        int AbilityValue = 0;
        int TargetCount = 0;
        string AbilityTargetArea = "";
        ValueType valueType = ValueType.Percentage;
        bool BlastDamage=false;

        PlayerInfo AbilityPlayerTarget = null;

        Debug.Log("Parsing  Player Target");
        // A failed parse only logs an error and leaves AbilityPlayerTarget null; parsing then
        // continues.
        if (System.Enum.TryParse(SubString[0], out abilityTargetplayer))
        {

            // A selects the game state's current opponent, and any other parsed value selects the
            // invoker card's owner.
            if (abilityTargetplayer == AbilityTargetPlayer.A)
            {
                AbilityPlayerTarget = Server.Instance.gameState.currentOpponent;
            }
            else
            {
                AbilityPlayerTarget = InvokerCard.ownerPlayer;
            }
        }
        else
        {
            Debug.LogError("Ability Target PARSING ERROR!");
        }

        Debug.Log("Parsing  Ability System");
        if (System.Enum.TryParse(SubString[1], out abilitySystem))
        {
            Debug.Log("Success");
        }
        else
        {
            // Unlike a bad target field, a bad system field ends the method, because the dispatch
            // below depends on it.
            Debug.LogError("Ability SYSTEM PARSING ERROR!");
                return;
        }


        // Unknown codes fall through to the defaults set above, AbilityContent.AB and
        // Element.None, without an error.
        switch (SubString[2])
        {
            case "SD":
                abilityContent = AbilityContent.SD;break;
            case "AB":
                abilityContent = AbilityContent.AB;break;
            case "AG":
                abilityContent = AbilityContent.AG;break;
            case "AI":
                abilityContent = AbilityContent.AI;break;
            case "DD":
                abilityContent = AbilityContent.DD;break;
            case "DP":
                abilityContent = AbilityContent.DP; 
                // DP is the only code that sets BlastDamage, which selects the overkill branch in
                // the dispatch.
                BlastDamage = true; break;
            case "TD":
                abilityContent = AbilityContent.TD; break;
            default:
                break;
        }
        

        Debug.Log("Parsing Element");

        switch (SubString[3])
        {
            case "NE":
                abilityElement = Element.Neutral;break;
            case "TE":
                abilityElement = Element.Tree;break;
            case "ME":
                abilityElement = Element.Metal;break;
            case "FE":
                abilityElement = Element.Fire;break;
            case "WE":
                abilityElement = Element.Water;break;
            case "EE":
                abilityElement = Element.Earth;break;
            default:
                break;
        }


        Debug.Log("Parsing AbilityCardEffectArea");
        // Only the first character of index 4 names the area. C, E, F and unknown letters leave
        // the area string empty and the effect area at B.
        switch (SubString[4][0])
        {
            case 'B':
                abilityCardEffectArea = AbilityCardEffectArea.B;
                AbilityTargetArea = "Board";break;
            case 'H':
                abilityCardEffectArea = AbilityCardEffectArea.H;
                AbilityTargetArea = "Hand";break;
            case 'D':
                abilityCardEffectArea = AbilityCardEffectArea.D;
                AbilityTargetArea = "Deck";break;
            case 'G':
                abilityCardEffectArea = AbilityCardEffectArea.G;
                AbilityTargetArea = "Grave";break;
            case 'U':
                abilityCardEffectArea = AbilityCardEffectArea.U;
                AbilityTargetArea = "User";break;
            case 'M':
                abilityCardEffectArea = AbilityCardEffectArea.M;
                AbilityTargetArea = "Mana"; break;
            case 'C':
                break;
            case 'E':
                break;
            case 'F':
                break;
            default:
                break;
        }
        Debug.Log("Parsing Count");
        // Any character other than '0' counts as 1.
        if (SubString[4][1] == '0')
        {
            abilityDesignated = 0;
        }
        else
        {
            abilityDesignated = 1;
        }

        Debug.Log("Parsing Somthing");
        switch (SubString[4][2])
        {
            case 'N':
                targetNumber = TargetNumber.N;
                TargetCount = abilityDesignated;
                break;
            case 'F':
                targetNumber = TargetNumber.F;
                TargetCount = abilityDesignated;
                break;
            case 'A':
                targetNumber = TargetNumber.A;
                // For A, the count is the number of cards now in the chosen zone of the target
                // player, so 4 cards on the Board gives 4. R leaves TargetCount at 0.
                TargetCount = AbilityPlayerTarget.namedZones[AbilityTargetArea].cards.Count;
                break;
            case 'R':
                targetNumber = TargetNumber.R;
                break;
            default:
                break;
        }

        Debug.Log("Parsing SuccessRate");
        try
        {
            AbilitySuccess = int.Parse(SubString[5]);
            Debug.Log("AbilitySuccess="+AbilitySuccess);
        }
        catch (System.FormatException)
        {
            System.Console.WriteLine("Unable to parse '{0}'", SubString[5]);
            return;
        }

        Debug.Log("Parsing Value");
        // Remove(2) keeps the first two characters, so a field of 25% yields 25, and its third
        // character '%' selects Percentage. An unmatched third character keeps the Percentage
        // default.
        string totalValue = SubString[6].Remove(2);
        try
        {
            AbilityValue = int.Parse(totalValue);
            Debug.Log("AbilityValue="+AbilityValue);
        }
        catch (System.FormatException)
        {
            System.Console.WriteLine("Unable to parse '{0}'", totalValue);
            return;
        }

        Debug.Log("Parsing Value Type");
        switch (SubString[6][2])
        {
            case '%':
                valueType = ValueType.Percentage;
                break;
            case 'P':
                valueType = ValueType.Point;
                break;
        }



        Debug.Log("abilityTargetplayer="+abilityTargetplayer);
        Debug.Log("abilitySystem="+abilitySystem);
        Debug.Log("abilityElement="+abilityElement);
        Debug.Log("abilityCardEffectArea="+abilityCardEffectArea);
        Debug.Log("Designated1="+abilityDesignated);
        Debug.Log("targetNumber="+targetNumber);
        Debug.Log("AbilitySuccess="+AbilitySuccess);
        Debug.Log("AbilityValue="+AbilityValue);
        Debug.Log("TargetCount="+TargetCount);
        Debug.Log("AbilityTargetArea="+AbilityTargetArea);
        Debug.Log("valueType="+valueType);
        Debug.Log("AbilityPlayerTarget name=" + AbilityPlayerTarget.nickname);
        Debug.Log("AbilityPlayerTarget id=" + AbilityPlayerTarget.netId);


        if (abilityContent == AbilityContent.SD || abilityContent == AbilityContent.AG)
        {
            // SD and AG content flips the sign before any dispatch uses the value, so 20 becomes
            // -20.
            AbilityValue = AbilityValue *(-1);
        }


        // The system checks are separate ifs, but each compares the same single value, so at most
        // one group runs. A system outside all of them applies nothing.
        if (abilitySystem==AbilitySystem.RS||abilitySystem==AbilitySystem.RE)
        {
            //RestoreSystem
            InvokerCard.creatureAbilities.ChangeLifeCards(InvokerCard,  AbilityPlayerTarget, TargetCard,  TargetCount, abilityElement,AbilitySuccess, AbilityValue, valueType);
        }

        //DirectSystem or AreaSystem
        if (abilitySystem==AbilitySystem.DS||abilitySystem==AbilitySystem.AS)
        {
            if (abilityContent == AbilityContent.AI || abilityContent == AbilityContent.DD)
            {
                // AI with target number N and no supplied target falls back to the invoker.
                if(abilityContent == AbilityContent.AI && targetNumber == TargetNumber.N && TargetCard == null)
                {
                    TargetCard = InvokerCard;
                }
                InvokerCard.creatureAbilities.ChangeCardsBuff(InvokerCard, AbilityPlayerTarget, TargetCard,  TargetCount, AbilityValue, abilityElement, AbilitySuccess,  valueType);
            }
            else if(abilityContent == AbilityContent.TD)
            {
                Debug.Log("Healing Card Ability");
                if (TargetCard == null)
                {
                    // TD always ends up with a target card: the invoker when none is supplied.
                    TargetCard = InvokerCard;
                }
                InvokerCard.creatureAbilities.ChangeLifeCards(InvokerCard, AbilityPlayerTarget, TargetCard, TargetCount, abilityElement, AbilitySuccess, AbilityValue, valueType);
            }
           else if (BlastDamage)
            {
                Debug.Log("Overkill ability invoked");
                // Overkill is the part of the invoker's Attack beyond the target's Life. Attack 30
                // against Life 12 gives 18, sent as -18 to the health of the target card's owner;
                // a weaker attack sends 0.
                float attack = InvokerCard.namedStats["Attack"].effectiveValue;

                float targetHP = TargetCard.namedStats["Life"].effectiveValue;
                if (attack >= targetHP)
                {
                    AbilityValue = (int)(attack - targetHP);
                }
                else
                {
                    AbilityValue = 0;
                }
                AbilityValue = AbilityValue * -1;
                Debug.Log("Overkill AbilityValue=" + AbilityValue);
                InvokerCard.creatureAbilities.ChangePlayerHealth(InvokerCard,TargetCard.ownerPlayer, AbilityValue,AbilitySuccess);
            }

        }

        if(abilitySystem==AbilitySystem.EX)
        {
            //ExtraSystem
            InvokerCard.creatureAbilities.ChangeMana(InvokerCard, AbilityPlayerTarget, AbilityValue,AbilitySuccess);
        }

    }
    public void AbilityInteraction()
    {
        Debug.Log("AbilityInteraction invoked");
        AbilityInteraction abilityInteraction = new AbilityInteraction();
        abilityInteraction.Interaction = true;

        // The data is serialized twice: the interaction object into obj, then the whole EventData
        // as the RPC payload.
        EventData eventData = new EventData
        {
            obj = JsonConvert.SerializeObject(abilityInteraction),
            eventcode = Server.Instance.OnActivateAbility,
            eventSquenceId = GameEventManager.eventSquenceId
        };

        // The event is stored in EventlistP1 with the current eventSquenceId before the RPCs go
        // out; this method does not advance the id.
        GameEventManager.EventlistP1.Add(eventData);

        // One RPC is sent per entry in the player map, each through that object's ServerRpcManager
        // runner.
        foreach (NetworkObject no in ServerRunnerManager.Instance._playerMap.Values)
        {
            ServerRpcManager.Rpc_EnableInteraction(no.gameObject.GetComponent<ServerRpcManager>().Runner, JsonConvert.SerializeObject(eventData));
            Debug.Log("AbilityTrigger RPC Sent to Player");
        }
    }
}
