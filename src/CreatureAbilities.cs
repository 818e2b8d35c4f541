/*
 * Holds one designer-made creature ability and the shared helpers that apply its effects. The
 * Update* helpers change a card's or player's Attack, Life, attacks per turn or Mana by adding
 * stat modifiers. They find the BoardCreatures behind the cards through ItemsGenerator, play an
 * effect between source and target, and mark the source's ability as used. They share
 * VfxHandlerScript.Instance.vfxAffectedCardId, so a card already in that list gets no further
 * effect from them. The Change* helpers roll a percentage success chance, may require a matching
 * element, and pick random board targets through GetTargetCards. Their results go to
 * SetAbilityData, which sends one JSON event to every player. Many virtual hooks here are empty or
 * return a default and can be overridden per ability.
 */
using System;
using System.Collections.Generic;
using CCGKit;
using Fusion;
using Newtonsoft.Json;
using UnityEngine;
using Newtonsoft.Json.Linq;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// The attribute adds a Create menu entry, so each ability is its own asset whose fields below are
/// set in the Inspector.
/// </summary>
[CreateAssetMenu(fileName = "CreatureAbilities", menuName = "CreatureAbility/Fusion/CreatureAbilities")]
public class CreatureAbilities : ScriptableObject
{
    /// <summary>
    /// The Change* helpers send this as the ability name in SetAbilityData, and UpdateAttack
    /// compares a target's own ability CardName against "AbsoluteRed".
    /// </summary>
    public string CardName;
    [TextArea] 
    public string CardDesc;
    public CardStat cardStat;
    public CardEffects cardEffect;
    public TimeToUseAbilties timeToUseAbilties;
    /// <summary>
    /// Returned unchanged by Returnfloat.
    /// </summary>
    public float value;
    public SelectingEffect selectingEffect;
    public SelectingPriority selectingPriority;
    public List<IDAbility> IDAbilities;
    /// <summary>
    /// ShowAbilityUsedPopup uses the creature's AbilityName as the popup heading and falls back to
    /// the card's Family property when it has no text.
    /// </summary>
    public string AbilityName;
    public string SummonCardName;
    public int duration;

    public int ConstantValue = 10;
    public float time = 0.5f;
    public bool CanUseAbility = true;

    public virtual void Init(BoardCreature card,RuntimeCard opponentcard=null)
    {
    }

    public virtual void OnSelectCard(List<BoardCreature> creaturesSelected, int playernetID)
    {
    }

    /// <summary>
    /// Adds value to the target's Attack, plays one effect from the source creature to the target,
    /// and marks the source's ability as used. The effect is given an amount that is clamped for
    /// large decreases, but the modifier itself receives the full value. Passing a null
    /// setEffectCard makes the target its own source and skips the ability-state change.
    /// </summary>
    public virtual void UpdateAttack(int value, RuntimeCard geteffectcard, RuntimeCard setEffectCard)
    {
        // A zero change returns before any effect, modifier or ability-state change.
        if (value == 0)
        {
            return;
        }
        bool draw=true;
        int reduceVal;
        bool increase = false;
        if (value > 0)
        {
            increase = true;
            reduceVal = value;
        }
        else
        {
            // The amount shown by the effect is clamped when a decrease exceeds current attack.
            // For example, attack 3 with value -5 shows 3, while value -2 shows -2.
            if (Mathf.Abs(value) > geteffectcard.namedStats["Attack"].effectiveValue)
                reduceVal = geteffectcard.namedStats["Attack"].effectiveValue;
            else
                reduceVal = value;
            increase = false;
        }

        if (geteffectcard.namedStats.ContainsKey("Attack"))
        {
            // Runs before creatureAbilities is read, so the check below sees the target's ability
            // asset.
            geteffectcard.SetupCreatureAbilitie();
            if (geteffectcard.creatureAbilities != null)
            {
                // A target whose ability is named AbsoluteRed ignores decreases. Value becomes 0,
                // so the modifier added further down is 0 and the effect shows 0.
                if (value < 0 && geteffectcard.creatureAbilities.CardName == "AbsoluteRed")
                {
                    value = 0;
                    reduceVal = value;
                }
                else
                {
                    Modifier modifier = new Modifier(value);
                }
            }
            else
            {
                Modifier modifier = new Modifier(value);
            }
            
        }

        // With no source given, the target stands in as the source so the effect still has two
        // ends, and draw stays false so no ability state is changed.
        if (setEffectCard == null)
        {
            draw = false;
            setEffectCard = geteffectcard;
        }

       BoardCreature seteffectcard= ItemsGenerator.instance.returnCardInstanceid(setEffectCard);
       BoardCreature geteffect = ItemsGenerator.instance.returnCardInstanceid(geteffectcard);
       if (seteffectcard != null && geteffect != null)
       {
           // Both branches play the effect and record the target. A card already in the shared
           // list is therefore skipped by every helper that checks it.
           if (VfxHandlerScript.Instance.vfxAffectedCardId.Count == 0)
           {
               DamageEffectController.Instance.vfxCreatureablilityAttack(seteffectcard.gameObject, geteffect.gameObject, abilityValMin: reduceVal, increase: increase, attackupdated: false);
               VfxHandlerScript.Instance.vfxAffectedCardId.Add(geteffectcard);
           }
           else if(!VfxHandlerScript.Instance.vfxAffectedCardId.Contains(geteffectcard))
           {
               DamageEffectController.Instance.vfxCreatureablilityAttack(seteffectcard.gameObject, geteffect.gameObject, abilityValMin: reduceVal, increase: increase, attackupdated: false);
               VfxHandlerScript.Instance.vfxAffectedCardId.Add(geteffectcard);
           }
       }

        // The modifier is added after the effect starts, using the possibly zeroed value.
        geteffectcard.namedStats["Attack"].AddModifier(new Modifier(value));
        var gettempcard = geteffectcard.namedStats["Attack"].effectiveValue;

        // The ability state changes only when a real source was passed and its isAbilityUse is
        // still false.
        if (!seteffectcard.isAbilityUse&&draw)
        {
            ItemsGenerator.instance.changeAbilityState(setEffectCard);
        }
    }

    /// <summary>
    /// The Life counterpart of UpdateAttack, with the same zero return, clamped effect amount,
    /// null-source rule and once-per-card effect. There is no AbsoluteRed exception here.
    /// </summary>
    public virtual void UpdateLife(int value, RuntimeCard geteffectcard, RuntimeCard setEffectCard)
    {
        if (value == 0)
        {
            return;
        }
        bool draw = true;
        int reducelifeVal;
        bool increase = false;
        if (value > 0)
        {
            increase = true;
            reducelifeVal = value;
        }
        else
        {
            increase = false;
            // For example, life 4 with value -6 makes the effect show 4, and value -2 shows -2.
            if (Mathf.Abs(value) > geteffectcard.namedStats["Life"].effectiveValue)
                reducelifeVal = geteffectcard.namedStats["Life"].effectiveValue;
            else
                reducelifeVal = value;
        }
        if (geteffectcard.namedStats.ContainsKey("Life"))
        {
            Modifier modifier = new Modifier(value);
        }

        if (setEffectCard == null)
        {
            draw = false;
            setEffectCard = geteffectcard;
        }
        var seteffectcard = ItemsGenerator.instance.returnCardInstanceid(setEffectCard);
        BoardCreature geteffect = ItemsGenerator.instance.returnCardInstanceid(geteffectcard);
        if (seteffectcard != null && geteffect != null)
        {
            if (VfxHandlerScript.Instance.vfxAffectedCardId.Count == 0)
            {
                DamageEffectController.Instance.vfxCreatureablilityAttack(seteffectcard.gameObject, geteffect.gameObject, abilityValMin: reducelifeVal, increase: increase, attackupdated: false);
                VfxHandlerScript.Instance.vfxAffectedCardId.Add(geteffectcard);
            }
            else if (!VfxHandlerScript.Instance.vfxAffectedCardId.Contains(geteffectcard))
            {
                DamageEffectController.Instance.vfxCreatureablilityAttack(seteffectcard.gameObject, geteffect.gameObject, abilityValMin: reducelifeVal, increase: increase, attackupdated: false);
                VfxHandlerScript.Instance.vfxAffectedCardId.Add(geteffectcard);
            }
        }

        // Applied once the effect is placed, so that a card the change destroys still shows it.
        geteffectcard.namedStats["Life"].AddModifier(new Modifier(value));
        var gettemplife = geteffectcard.namedStats["Life"].effectiveValue;

        if (!seteffectcard.isAbilityUse&&draw)
        {
            ItemsGenerator.instance.changeAbilityState(setEffectCard);
        }
    }

    /// <summary>
    /// Unlike UpdateLife, there is no early return on zero. The Life modifier goes on before the
    /// effect, and the ability state is always changed, whether or not a source was given.
    /// </summary>
    public virtual void UpdateAbilityCardLife(int value, RuntimeCard geteffectcard, RuntimeCard setEffectCard)
    {
        int reducelifeVal;
        bool increase = false;
        if (value > 0)
        {
            increase = true;
            reducelifeVal = value;
        }
        else
        {
            increase = false;
            if (Mathf.Abs(value) > geteffectcard.namedStats["Life"].effectiveValue)
                reducelifeVal = geteffectcard.namedStats["Life"].effectiveValue;
            else
                reducelifeVal = value;
        }

        // The modifier is added only when the card has a Life stat. The clamp above and the read
        // at the end index Life without that check.
        if (geteffectcard.namedStats.ContainsKey("Life"))
        {
            Modifier modifier = new Modifier(value);
            geteffectcard.namedStats["Life"].AddModifier(modifier);
        }

        if (setEffectCard == null)
        {
            setEffectCard = geteffectcard;
        }
        // Called before the effect, for the given source or the target standing in for it.
        ItemsGenerator.instance.changeAbilityState(setEffectCard);

        BoardCreature seteffectcard = ItemsGenerator.instance.returnCardInstanceid(setEffectCard);
        BoardCreature geteffect = ItemsGenerator.instance.returnCardInstanceid(geteffectcard);
        if (seteffectcard!=null&&geteffect!=null)
        {
            if (VfxHandlerScript.Instance.vfxAffectedCardId.Count==0)
            {
                DamageEffectController.Instance.vfxCreatureablilityAttack(seteffectcard.gameObject, geteffect.gameObject, abilityValMin: reducelifeVal, increase: increase, attackupdated: false);
                VfxHandlerScript.Instance.vfxAffectedCardId.Add(geteffectcard);
            }
            else if(!VfxHandlerScript.Instance.vfxAffectedCardId.Contains(geteffectcard))
            {
                DamageEffectController.Instance.vfxCreatureablilityAttack(seteffectcard.gameObject, geteffect.gameObject, abilityValMin: reducelifeVal, increase: increase, attackupdated: false);
                VfxHandlerScript.Instance.vfxAffectedCardId.Add(geteffectcard);
            }
        }

        var getcard = geteffectcard.namedStats["Life"].effectiveValue;
    }

    /// <summary>
    /// Plays a zero, non-increasing effect from seteffect to geteffect and marks seteffect's
    /// ability as used. The shared vfxAffectedCardId list is neither checked nor updated here.
    /// </summary>
    public virtual void StopAttacking(BoardCreature geteffect, BoardCreature seteffect)
    {
        DamageEffectController.Instance.vfxCreatureablilityAttack(seteffect.gameObject, geteffect.gameObject, abilityValMin: 0, increase: false, attackupdated: false);
        ItemsGenerator.instance.changeAbilityState(seteffect.card);
    }

    public virtual void GetSelectedCard(BoardCreature SelectCard)
    {
    }

    /// <summary>
    /// Adds value to NumberOfAttacksPerTurn with a second modifier argument of 1, as the mana
    /// helpers do. It then plays an increasing effect with amount 0 and always changes the ability
    /// state, falling back to the target when no source is given.
    /// </summary>
    public virtual void UpdateNumberofAttack(int value, BoardCreature geteffectcard, BoardCreature setEffectCard)
    {
        Modifier modifier = new Modifier(value, 1);
        geteffectcard.card.namedStats["NumberOfAttacksPerTurn"].AddModifier(modifier);
        // A creature that has already attacked gets isPlayable set back to true after the extra
        // attack is added.
        if (geteffectcard.isAttacked)
        {
            geteffectcard.isPlayable = true;
        }

        if (setEffectCard == null)
        {
            setEffectCard = geteffectcard;
        }
        ItemsGenerator.instance.changeAbilityState(setEffectCard.card);
        BoardCreature seteffectcard = ItemsGenerator.instance.returnCardInstanceid(setEffectCard.card);
        BoardCreature geteffect = ItemsGenerator.instance.returnCardInstanceid(geteffectcard.card);
        if (seteffectcard != null && geteffect != null)
        {
            if (VfxHandlerScript.Instance.vfxAffectedCardId.Count == 0)
            {
                DamageEffectController.Instance.vfxCreatureablilityAttack(seteffectcard.gameObject, geteffect.gameObject, abilityValMin: 0, increase: true, attackupdated: false);
                VfxHandlerScript.Instance.vfxAffectedCardId.Add(geteffectcard.card);
            }
            else if (!VfxHandlerScript.Instance.vfxAffectedCardId.Contains(geteffectcard.card))
            {
                DamageEffectController.Instance.vfxCreatureablilityAttack(seteffectcard.gameObject, geteffect.gameObject, abilityValMin: 0, increase: true, attackupdated: false);
                VfxHandlerScript.Instance.vfxAffectedCardId.Add(geteffectcard.card);
            }
        }
    }

    /// <summary>
    /// Applies Life first and then Attack to one card, and shows both in a single effect. Lifevalue
    /// drives the effect's clamped amount and direction, and Attackvalue is passed as
    /// abilityAttackVal. Zero values are not short-cut here.
    /// </summary>
    public virtual void UpdateAttackAndLife(int Lifevalue, RuntimeCard geteffectcard,
        RuntimeCard setEffectCard, int Attackvalue)
    {
        bool draw = true;
        int reduceVal;
        bool increase = false;
        if (Lifevalue > 0)
        {
            increase = true;
            reduceVal = Lifevalue;
        }
        else
        {
            increase = false;
            // The same clamp as UpdateLife. For example, life 5 with Lifevalue -9 gives an effect
            // amount of 5.
            if (Mathf.Abs(Lifevalue) > geteffectcard.namedStats["Life"].effectiveValue)
                reduceVal = geteffectcard.namedStats["Life"].effectiveValue;
            else
                reduceVal = Lifevalue;
        }
        if (geteffectcard.namedStats.ContainsKey("Life"))
        {
            Modifier modifier = new Modifier(Lifevalue);
            geteffectcard.namedStats["Life"].AddModifier(modifier);
        }

        if (geteffectcard.namedStats.ContainsKey("Attack"))
        {
            geteffectcard.SetupCreatureAbilitie();
            if (geteffectcard.creatureAbilities != null)
            {
                if (Attackvalue < 0 && geteffectcard.creatureAbilities.CardName == "AbsoluteRed")
                {
                    // Zeroing Attackvalue also makes the effect below show an attack change of 0
                    // for an AbsoluteRed target.
                    Attackvalue = 0;
                }
                else
                {
                    Modifier modifier = new Modifier(Attackvalue);
                    geteffectcard.namedStats["Attack"].AddModifier(modifier);
                }
            }
            else
            {
                Modifier modifier = new Modifier(Attackvalue);
                geteffectcard.namedStats["Attack"].AddModifier(modifier);
            }
           
        }

        if (setEffectCard == null)
        {
            draw = false;
            setEffectCard = geteffectcard;
        }

        var seteffectcard = ItemsGenerator.instance.returnCardInstanceid(setEffectCard);
        BoardCreature geteffect = ItemsGenerator.instance.returnCardInstanceid(geteffectcard);
        if (seteffectcard != null && geteffect != null)
        {
            if (VfxHandlerScript.Instance.vfxAffectedCardId.Count == 0)
            {
                DamageEffectController.Instance.vfxCreatureablilityAttack(seteffectcard.gameObject, geteffect.gameObject, abilityValMin: reduceVal, increase: increase, attackupdated: true, abilityAttackVal: Attackvalue);
                VfxHandlerScript.Instance.vfxAffectedCardId.Add(geteffectcard);
            }
            else if (!VfxHandlerScript.Instance.vfxAffectedCardId.Contains(geteffectcard))
            {
                DamageEffectController.Instance.vfxCreatureablilityAttack(seteffectcard.gameObject, geteffect.gameObject, abilityValMin: reduceVal, increase: increase, attackupdated: true, abilityAttackVal: Attackvalue);
                VfxHandlerScript.Instance.vfxAffectedCardId.Add(geteffectcard);
            }
        }
        var gettemplife = geteffectcard.namedStats["Life"].effectiveValue;
        var gettempattack = geteffectcard.namedStats["Attack"].effectiveValue;

        // Here a real source that has not yet used its ability gets the ability popup, rather than
        // the state change the other helpers make at this point.
        if (!seteffectcard.isAbilityUse && draw)
        {
            ShowMessageAbilityUsed(seteffectcard);
        }

        // Runs in every case, including when the target stood in for a missing source.
        ItemsGenerator.instance.changeAbilityState(setEffectCard);
    }

    /// <summary>
    /// Looks up the card definition by cardId and shows its Family property as the heading and its
    /// Text property as the body. A creature with no ownerPlayer gets the enemy popup prefab and
    /// false, and any other creature gets the player prefab and true. Nothing is shown when the
    /// creature or GameUI is missing.
    /// </summary>
    public void ShowMessageAbilityUsed(BoardCreature boardCreature)
    {
        if (boardCreature != null)
        {
            var tempcard = GameManager.Instance.config.GetCard(boardCreature.card.cardId);
            GameUI gameUI = FindObjectOfType<GameUI>();
            if (gameUI != null)
            {
                if (boardCreature.ownerPlayer == null)
                {
                    Debug.Log("Player creature ability");
                    gameUI.SetCardInfoPopup(tempcard.GetStringProperty("Family"),
                     tempcard.GetStringProperty("Text"), gameUI.enemyPlayedCardInfoPopupPrefab, false, 6f, true);
                }
                else
                {
                    Debug.Log("oppo creature ability");
                    gameUI.SetCardInfoPopup(tempcard.GetStringProperty("Family"),
                        tempcard.GetStringProperty("Text"), gameUI.playerPlayedCardInfoPopupPrefab, true, 6f, true);
                }
            }
        }
    }


    /// <summary>
    /// Works like ShowMessageAbilityUsed, but the heading is the creature's own ability
    /// AbilityName. It also logs and returns early when the creature, its ability or GameUI is
    /// missing.
    /// </summary>
    public void ShowAbilityUsedPopup(BoardCreature boardCreature)
    {
        if (boardCreature == null)
        {
            Debug.LogWarning("No BoardCreature refernce given");
            return;
        }
        if (boardCreature.creatureAbilities == null)
        {
            Debug.LogWarning("Board Creature does not have ability");
            return;
        }
        var gameUI = FindObjectOfType<GameUI>();
        if (gameUI == null)
        {
            Debug.LogError("Game UI not found");
            return;
        }
        var tempcard = GameManager.Instance.config.GetCard(boardCreature.card.cardId);
        string popupheading = boardCreature.creatureAbilities.AbilityName;
        Debug.Log("popupheading=" + popupheading);
        if (popupheading == "")
        {
            Debug.Log("There is no ability name so use family name");
            popupheading = tempcard.GetStringProperty("Family");
        }

        if (boardCreature.ownerPlayer == null)
        {
            gameUI.SetCardInfoPopup(popupheading,
                tempcard.GetStringProperty("Text"), gameUI.enemyPlayedCardInfoPopupPrefab, false, 6f, true);

        }
        else
        {
            gameUI.SetCardInfoPopup(popupheading,
                tempcard.GetStringProperty("Text"), gameUI.playerPlayedCardInfoPopupPrefab, true, 6f, true);
        }
    }

    /// <summary>
    /// Sends the card's ability animation toward a player avatar and marks its ability as used. The
    /// popup is shown unless the caller says it has already been shown.
    /// </summary>
    public virtual void UpdatePlayerLife(int life, PlayerInfo playerInfo,BoardCreature card, bool isPopupShowed =false )
    {
       var ss= ItemsGenerator.instance.returnGameState();
        var playedUI = FindObjectOfType<DemoHumanPlayer>();
        GameObject sender = null;
        // The avatar is chosen by comparing the target's netId with the DemoHumanPlayer's
        // playernetId. A match uses the player avatar and true, and anything else uses the
        // opponent avatar and false.
        if (playerInfo.netId == playedUI.playernetId)
        {
            sender = GameObject.Find("Canvas/PlayerAvatarSection/AvatarBackground");
            card.AttackOnPlayerUsingAbility(sender.transform, true);
        }
        else
        {
            sender = GameObject.Find("Canvas/OpponentAvatarSection/AvatarBackground");
            card.AttackOnPlayerUsingAbility(sender.transform, false);
        }

        if (!isPopupShowed)
        {
            ShowMessageAbilityUsed(card);
        }
        ItemsGenerator.instance.changeAbilityState(card.card);
    }

    public virtual void Reseat(RuntimeCard card, RuntimeCard othercard = null)
    {
    }

    /// <summary>
    /// The base returns 0 whatever cards are passed.
    /// </summary>
    public virtual int ReturnInteger(RuntimeCard runtimeCard = null,RuntimeCard otherCard=null)
    {
        return 0;
    }

    public virtual void UpdateLifeAfterEvent(RuntimeCard runtimeCard,RuntimeCard opponentcard)
    {
        
    }

    public virtual void UpdateAttackAfterEvent(RuntimeCard runtimeCard, RuntimeCard opponentcard)
    {

    }

    public virtual bool EvoidElement(Element e)
    {
        return false;
    }

    public virtual bool CheckCards(BoardCreature creature,List<BoardCreature> opponentCards, List<BoardCreature> ownerCard=null,int  handzoneCard=0 )
    {
        return false;
    }

    public virtual bool CheckOnCardDestroy(CardOwner cardOwner)
    {
        return false;
    }

    /// <summary>
    /// Returns the asset's value field.
    /// </summary>
    public virtual float Returnfloat()
    {
        return value;
    }

    public virtual void UpdateMana(BoardCreature boardCreature)
    {

    }

    public virtual RuntimeCard returnCard()
    {
        return null;
    }

    /// <summary>
    /// The base version draws no card and only shows the ability popup.
    /// </summary>
    public virtual void DrawCard(BoardCreature creature)
    {
        ShowMessageAbilityUsed(creature);
    }

    /// <summary>
    /// The base allows the ability for any zone counts.
    /// </summary>
    public virtual bool checkAbilities(int currentBoardZoneCount,int opponentBoardZoneCount)
    {
        return true;
    }

    /// <summary>
    /// Raises the player's Mana without letting it pass 10. At 10 or more it returns without
    /// changing the ability state. For example, mana 7 with manacount 5 adds 3, while manacount 2
    /// adds 2.
    /// </summary>
    public virtual void UpdatePlayerMana(int manacount, PlayerInfo player, BoardCreature creature)
    {
        if (player.namedStats["Mana"].effectiveValue >= 10)
        {
            return;
        }
        // When manacount is less than the room left, the full amount is added. Otherwise only the
        // room left is added, which brings Mana to exactly 10.
        if (manacount < 10 - player.namedStats["Mana"].effectiveValue)
        {
            Modifier modifier = new Modifier(manacount, 1);
            player.namedStats["Mana"].AddModifier(modifier);
            ItemsGenerator.instance.changeAbilityState(creature.card);
        }
        else
        {
            Modifier modifier = new Modifier(10 - player.namedStats["Mana"].effectiveValue, 1);
            player.namedStats["Mana"].AddModifier(modifier);
            ItemsGenerator.instance.changeAbilityState(creature.card);
        }
    }

    /// <summary>
    /// The AbiltyInvoke overloads below do nothing in the base, except the element overload, which
    /// logs and returns false.
    /// </summary>
    public virtual void AbiltyInvoke(RuntimeCard invokerCard, float boostValue)
    {
       
    }

    public virtual void AbiltyInvoke(RuntimeCard invokerCard, PlayerInfo targetPlayer, float reduceAmount)
    {
    }

    public virtual void AbiltyInvoke(RuntimeCard invokerCard, RuntimeCard targetCard)
    {
        
    }

    public virtual void AbiltyInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer)
    {

    }
    public virtual void AbiltyInvoke(PlayerInfo invokerPlayer, PlayerInfo targetPlayer)
    {

    }
     
    public virtual bool AbiltyInvoke(RuntimeCard invokerCard, RuntimeCard targetCard,Element IgnoreElement)
    {
        Debug.Log("AbiltyInvoke and is called="+CardName);
        return false;
    }
    public virtual void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        Debug.Log("Card Ability Invoked and is called=" + CardName);
    }   
    /// <summary>
    /// Packs one ability outcome into AbilityData and sends it at once. Callers pass card ids
    /// through invokerCardIds when they affect the invoker's own side and through targetCardIds
    /// otherwise, together with the matching value array. targetPlayerId stays -1 unless given.
    /// </summary>
    public void SetAbilityData(int playerID, int CardId,string abilityName, int[] targetCardIds = null,  int[] invokerCardIds = null, int[] healVals = null, int[] damageVals = null, int[] attackVals = null,int invokerMana=0,int targetMana=0,int invokerHp=0,int targetHp = 0, int targetPlayerId = -1)
    {
        Debug.Log("Preparing Data to be sent to Client");
        AbilityData data=new AbilityData();
        data.invokerPlayerId = playerID;
        data.invokerCardInstanceId = CardId;
        data.AbilityName = abilityName;
        data.invokerCardsInstanceId = invokerCardIds;
        data.targetCardsInstanceId = targetCardIds;
        data.healVal = healVals;
        data.damageVal = damageVals;
        data.attackVal = attackVals;
        data.invokerMana = invokerMana;
        data.targetMana = targetMana;
        data.invokerHP = invokerHp;
        data.targetHP = targetHp;
        data.targetPlayerId = targetPlayerId;
        SendRPC(data);
    }
    
    /// <summary>
    /// Serializes the ability data to JSON inside an EventData, tagged with the activate-ability
    /// code and the current GameEventManager.eventSquenceId, which is read as is. It appends the
    /// event to EventlistP1, then serializes the whole EventData again and sends it through each
    /// mapped player object's ServerRpcManager.
    /// </summary>
    void SendRPC(AbilityData data)
    {
        Debug.Log("Card Abilty RPC Created");
        EventData eventData = new EventData();
        eventData.obj = JsonConvert.SerializeObject(data);
        eventData.eventcode = OnlineMultiplayerManager.Instance.OnActivateAbility;
        eventData.eventSquenceId = GameEventManager.eventSquenceId;
       
        
        GameEventManager.EventlistP1.Add(eventData);
        foreach (var playerRef in ServerRunnerManager.Instance._playerMap)
        {
            NetworkObject playerNetworkObject = playerRef.Value;
            Debug.Log("TempObject=" +playerNetworkObject.Name);
            // Every entry in _playerMap is expected to carry a ServerRpcManager component.
            playerNetworkObject.gameObject.GetComponent<ServerRpcManager>().Rpc_OnCardUpdate(JsonConvert.SerializeObject(eventData));
            Debug.Log("Is it ending??");
        }
    }

    /// <summary>
    /// Changes Life on board cards, each with its own success roll and optional element check, and
    /// then sends one event with every picked card id and the amount applied to it, or 0. Failed
    /// cards still receive a modifier of 0.
    /// </summary>
    public void ChangeLifeCards(RuntimeCard InvokerCard, PlayerInfo TargetPlayer,RuntimeCard TargetCard,int TargetCount, Element abilityElement,int AbilitySuccessRate, int AbilityValue,ValueType valueType)
    {
        Debug.Log("ChangeLifeCards Invoked");
        List<RuntimeCard> targetCards = new List<RuntimeCard>();

        // Target choice works as follows. A given card with count 1 is used alone. A given card
        // with a higher count gets count-1 random other cards and is added last. Without a given
        // card, count random cards are picked. A given card with a count below 1 leaves the list
        // empty.
        if (TargetCard != null && TargetCount == 1)
        {
            Debug.Log("Target Card is not null");
            targetCards.Add(TargetCard);
        }
        else if (TargetCard != null && TargetCount > 1)
        {
            Debug.Log("Target Card is not null");
            targetCards = GetTargetCards(TargetPlayer, TargetCount - 1, TargetCard);
            targetCards.Add(TargetCard);
        }
        else if(TargetCard == null)
        {
            Debug.Log("Target Card is null");
            targetCards = GetTargetCards(TargetPlayer, TargetCount, null);
        }
        int[] listofopponentCards= new int[targetCards.Count];
        int[]listofCardsVal=new int[targetCards.Count];
        // Both arrays are indexed by i, so ids and amounts stay paired whatever the loop order.
        for (int i = targetCards.Count-1; i >= 0; i--)
        {
            listofopponentCards[i] = targetCards[i].instanceId;
            float rand = UnityEngine.Random.Range(0f, 1f);
            Modifier modifier = new Modifier(0);
            float abilityVal = AbilityValue;
            float CalculatedValue = 0;
            // In this branch the amount is derived from the base life. Base 10 at +20 gives 12,
            // and with current life 8 the amount becomes 12 - 8 = 4.
            if (valueType == ValueType.Absolute)       //checking percentage or absolute
            {
                CalculatedValue = targetCards[i].namedStats["Life"].originalValue * (((abilityVal + 100.00f) / 100.00f));

                abilityVal = CalculatedValue - targetCards[i].namedStats["Life"].effectiveValue;
            }

            // Clamps a heal so life stops at its base value. For example, life 6 with base 10 and
            // amount 7 is cut to 4. Negative amounts are not clamped.
            var originalhp = targetCards[i].namedStats["Life"].effectiveValue;
            var OGhp = targetCards[i].namedStats["Life"].originalValue;
                    
            if (abilityVal > 0)
            {
                float hpIncreaseto=originalhp + abilityVal;
                Debug.Log("ChangeTo="+hpIncreaseto.ToString());
                Debug.Log("OG HP=" + OGhp.ToString());
                Debug.Log("currentHP HP=" + originalhp.ToString());
                // Only this card is skipped: it keeps its id with an amount of 0.
                if (originalhp >= OGhp)
                {
                    // Current HP is already at max, so don't increase HP
                    continue;
                }

                if (OGhp < hpIncreaseto)
                {
                    Debug.Log("Left over work");
                    abilityVal = OGhp - originalhp;
                }
            }

            if (abilityElement == Element.Neutral)
            {
                // The roll passes when rand is at least 1 - rate/100. For example, rate 30 passes
                // for rand 0.7 or more, and rate 100 always passes.
                if (rand >= 1 - AbilitySuccessRate / 100f)
                {
                    // The cast to int drops the fraction, so 3.6 becomes 3.
                    modifier = new Modifier((int) abilityVal);
                    listofCardsVal[i] = (int)abilityVal;
                }
                else
                {
                    abilityVal = 0f;
                    modifier = new Modifier((int) abilityVal);
                    listofCardsVal[i] = 0;
                }
            }
            else
            {
                if (rand >= 1 - AbilitySuccessRate / 100f)
                {
                    // After a successful roll, a card whose current element differs from the
                    // ability's gets 0.
                    if (targetCards[i].elementType.CurrentElement != abilityElement)
                    {
                        abilityVal = 0f;
                    }
                    modifier = new Modifier((int) abilityVal);
                    listofCardsVal[i] = (int)abilityVal;
                }
                else
                {
                    abilityVal = 0f;
                    modifier = new Modifier((int)abilityVal);
                    listofCardsVal[i] = (int)abilityVal;
                }
           
            }

            targetCards[i].namedStats["Life"].AddModifier(modifier);
        }

        // When the invoker's owner is the target player, the ids go as invoker cards, and
        // otherwise as target cards. The amounts always go as damageVals.
        if (InvokerCard.ownerPlayer == TargetPlayer)
        {
            SetAbilityData(InvokerCard.ownerPlayer.netId, InvokerCard.instanceId, CardName, null, listofopponentCards, null, listofCardsVal, null);
        }
        else
        {
            SetAbilityData(InvokerCard.ownerPlayer.netId, InvokerCard.instanceId, CardName, listofopponentCards, null, null, listofCardsVal, null);
        }
    }

    /// <summary>
    /// The Attack version of ChangeLifeCards. It has no skip or clamp at the base value, and the
    /// amounts are sent as attackVals.
    /// </summary>
    public void ChangeCardsBuff(RuntimeCard InvokerCard, PlayerInfo TargetPlayer,RuntimeCard TargetCard,int TargetCount, int AbilityValue, Element abilityElement,int AbilitySuccessRate, ValueType valueType)
    {
        Debug.Log("ChangeCardsBuff Invoked");
        List<RuntimeCard> targetCards = new List<RuntimeCard>();
        if (TargetCard != null && TargetCount == 1)
        {
            Debug.Log("Target Card is not null");
            targetCards.Add(TargetCard);
        }
        else if (TargetCard != null && TargetCount > 1)
        {
            Debug.Log("Target Card is null");
            targetCards = GetTargetCards(TargetPlayer, TargetCount - 1, TargetCard);
            targetCards.Add(TargetCard);
        }
        else
        {
            Debug.Log("Target Card is null");
            targetCards = GetTargetCards(TargetPlayer, TargetCount, null);
        }

        int[] listofopponentCards = new int[targetCards.Count];
        int[] listofCardsVal = new int[targetCards.Count];
        Debug.Log("targetCards count="+targetCards.Count);
        for (int i = targetCards.Count-1; i >= 0; i--)
        {
            listofopponentCards[i] = targetCards[i].instanceId;
            float rand = UnityEngine.Random.Range(0f, 1f);
            Modifier modifier = new Modifier(0);
            float abilityVal = AbilityValue;
            float BuffValue = abilityVal;
            float CalculatedValue = 0f;
            // This branch derives the buff from the base attack; any other valueType keeps the
            // value as it is. For example, base attack 4 at +50 gives 6, and with current attack
            // 5 the buff is 1.
            if (valueType == ValueType.Absolute)       //checking percentage or absolute
            {
                Debug.Log("Ability Value=" + AbilityValue);
                Debug.Log("OG VAl=" + targetCards[i].namedStats["Attack"].originalValue);
                float cal1 = AbilityValue + 100;
                Debug.Log("Cal1=" + cal1);
                cal1 = cal1 / 100f;
                Debug.Log("Cal2=" + cal1);
                CalculatedValue = (targetCards[i].namedStats["Attack"].originalValue * cal1);
                Debug.Log("New Val=" + CalculatedValue);
                Debug.Log("Differnce=" + (CalculatedValue- targetCards[i].namedStats["Attack"].effectiveValue));
                BuffValue = CalculatedValue - targetCards[i].namedStats["Attack"].effectiveValue;
            }

            Debug.Log("BuffVal=" + BuffValue);
            // The fraction is dropped before any check. For example, a buff of 1.8 becomes 1 and
            // -1.5 becomes -1.
            abilityVal = (int)BuffValue;
            Debug.Log("Rand=" + rand);
            if (abilityElement == Element.Neutral)
            {
                if (rand >= 1-AbilitySuccessRate/100f)
                {
                    Debug.Log("Passed Success Chance");
                    Debug.Log("Value=" + abilityVal);
                    modifier = new Modifier((int) abilityVal);
                    listofCardsVal[i] = (int)abilityVal;
                }
                else
                {
                    Debug.Log("Failed Success Chance");
                    abilityVal = 0;
                    modifier = new Modifier((int) abilityVal);
                    listofCardsVal[i] = (int)abilityVal;
                }
            }
            else
            {
                // The element check runs before the roll here, but the outcome matches
                // ChangeLifeCards: the card gets the amount only when the element matches and the
                // roll passes.
                if (targetCards[i].elementType.CurrentElement != abilityElement)
                {
                    Debug.Log("Failed Elemnt Check");
                    abilityVal = 0;
                }

                if (rand >= 1 - AbilitySuccessRate / 100f)
                {
                    Debug.Log("Passed Success Chance When Element Matched");
                    modifier = new Modifier((int) abilityVal);
                    listofCardsVal[i] = (int)abilityVal;
                }
                else
                {
                    Debug.Log("Failed Success Chance When ELemtn Matched");
                    abilityVal = 0;
                    modifier = new Modifier((int) abilityVal);
                    listofCardsVal[i] = 0;
                }
               
            }

            targetCards[i].namedStats["Attack"].AddModifier(modifier);
        }
        if (InvokerCard.ownerPlayer == TargetPlayer)
        {
            SetAbilityData(InvokerCard.ownerPlayer.netId, InvokerCard.instanceId, CardName, null, listofopponentCards, null, null, listofCardsVal);

        }
        else
        {
            SetAbilityData(InvokerCard.ownerPlayer.netId, InvokerCard.instanceId, CardName, listofopponentCards, null, null, null, listofCardsVal);
        }
    }
    
    /// <summary>
    /// Raises the target player's Mana by AbilityValue on a successful roll, capped so Mana reaches
    /// at most 10. At 10 or more it returns without sending anything. A failed roll still adds a 0
    /// modifier and sends 0.
    /// </summary>
    public void ChangeMana(RuntimeCard InvokerCard, PlayerInfo TargetPlayer, int AbilityValue,int AbilitySuccessRate)
    {
        Debug.Log("ChangeMana Invoked");
        int listmana = 0;
        if (TargetPlayer.namedStats["Mana"].effectiveValue >= 10)
        {
            return;
        }
        Modifier modifier = new Modifier(0);
        float rand= UnityEngine.Random.Range(0f, 1f);
        if (rand >= 1 - AbilitySuccessRate/100f)
        {
            // For example, mana 6 with AbilityValue 5 adds only 4, bringing Mana to 10.
            if (AbilityValue < 10 - TargetPlayer.namedStats["Mana"].effectiveValue)
            {
                Debug.Log("Less then 10" + AbilityValue);
                modifier = new Modifier(AbilityValue, 1);
                listmana = AbilityValue;
            }
            else
            {
                Debug.Log("More then 10" + value);
                modifier = new Modifier(10 - TargetPlayer.namedStats["Mana"].effectiveValue, 1);
                listmana = 10 - TargetPlayer.namedStats["Mana"].effectiveValue;
            }
        }
        else
        {
            listmana = 0;
        }
        TargetPlayer.namedStats["Mana"].AddModifier(modifier);
        
        // The amount goes as invokerMana when the invoker's owner is the target, and as targetMana
        // otherwise. No targetPlayerId is sent, so it stays -1.
        if(InvokerCard.ownerPlayer== TargetPlayer)
        {
            SetAbilityData(InvokerCard.ownerPlayer.netId, InvokerCard.instanceId, CardName, null, null, null, null, null, listmana, 0, 0, 0);

        }
        else
        {
            SetAbilityData(InvokerCard.ownerPlayer.netId, InvokerCard.instanceId, CardName, null, null, null, null, null, 0, listmana, 0, 0);
        }

    }
    /// <summary>
    /// Adds AbilityValue to the target player's Life on success, and 0 otherwise.
    /// </summary>
    public void ChangePlayerHealth(RuntimeCard InvokerCard, PlayerInfo TargetPlayer,  int AbilityValue,int AbilitySuccessRate)
    {
        Debug.Log("ChangePlayerHealth Invoked");

        if (TargetPlayer == null)
        {
            Debug.LogWarning("Cannot ChangePlayer Health if Target Not Specified");
        }
        Modifier modifier;
        // A rate of exactly 100 applies without rolling. Any other rate uses the same rand >= 1 -
        // rate/100 test as the other Change* helpers.
        if (AbilitySuccessRate == 100)
        {
            modifier = new Modifier(AbilityValue);
        }
        else
        {
             float rand= UnityEngine.Random.Range(0f, 1f);
             if (rand >= 1-AbilitySuccessRate / 100f)
             {
                 modifier = new Modifier(AbilityValue);
             }
             else
             {
                 modifier = new Modifier(0);
             }
        }

        TargetPlayer.namedStats["Life"].AddModifier(modifier);

        // The broadcast carries the amount applied, 0 when a failed roll applied 0.
        if(InvokerCard.ownerPlayer== TargetPlayer)
        {
            SetAbilityData(InvokerCard.ownerPlayer.netId, InvokerCard.instanceId, CardName, null, null, null, null, null, 0, 0, modifier.value, 0);

        }
        else
        {
            SetAbilityData(InvokerCard.ownerPlayer.netId, InvokerCard.instanceId, CardName, null, null, null, null, null, 0, 0, 0, modifier.value, TargetPlayer.netId);
        }
    }

    /// <summary>
    /// Picks up to TargetCount distinct random cards from the target player's Board zone, never
    /// including targetCard. The result comes back in random order, and an empty board gives an
    /// empty list.
    /// </summary>
    public List<RuntimeCard> GetTargetCards(PlayerInfo TargetPlayer,int TargetCount,RuntimeCard targetCard)
    {
        Debug.Log("GetTargetCards Invoked");
        List<RuntimeCard> cards = TargetPlayer.namedZones["Board"].cards;
        List<RuntimeCard> targetCards = new List<RuntimeCard>();
        if (TargetCount > cards.Count)
          TargetCount = cards.Count;
        // When targetCard is on the board it cannot be chosen, so one fewer card is available. For
        // example, a board of 4 including targetCard turns a request of 5 into 4 and then into 3.
        if (targetCard != null && cards.Contains(targetCard) && TargetCount > cards.Count - 1)
          TargetCount = cards.Count - 1;
        Debug.Log("TargetCount=" + TargetCount);
        // Random indexes are drawn until enough cards are collected, and repeats or targetCard are
        // simply drawn again. The clamps above keep the count within the cards that can actually
        // be chosen.
        while (targetCards.Count < TargetCount)
        {
            int r = UnityEngine.Random.Range(0, cards.Count);
            Debug.Log("Rand Index=" + r);
            if (!targetCards.Contains(cards[r]))
            {
                if (targetCard != null)
                {
                    if (targetCard != cards[r])
                    {
                        targetCards.Add(cards[r]);
                    }
                }
                else
                {
                    targetCards.Add(cards[r]);
                }
               
            }
        }
        return targetCards;
    }
}
