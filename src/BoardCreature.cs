using System;
using System.Collections.Generic;
using System.Linq;
using CCGKit;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// A card on the board: shows its card's attack and life, carries its ability and the flags the
/// abilities and the fights read and set.
/// </summary>
public class BoardCreature : MonoBehaviour
{
    public RuntimeCard card;
    public int CardRank;
    public CardOwner _cardOwner;
    /// <summary>The local player for the local player's cards, null for the opponent's.</summary>
    public DemoHumanPlayer ownerPlayer;
    public GameUI gameUI;

    [SerializeField]
    CreatureAbilitiesList _allCreatureAbilities;
    public CreatureAbilities creatureAbilities;
    public List<IDAbility> idAbilities = new List<IDAbility>();
    public int lastInvokId = -1;

    public TextMeshPro nameText;
    public TextMeshPro manaText;
    public TextMeshPro attackText;
    public TextMeshPro healthText;
    public SpriteRenderer pictureSprite;
    public SpriteRenderer backgroundSprite;
    public SpriteRenderer glowSprite;
    public SpriteRenderer shieldSprite;
    public GameObject sleepingParticles;
    public GameObject targetingArrowPrefab;
    TargetingArrow targetingArrow;

    public bool isPlayable;
    public bool isAttacked;
    public bool isAbilityUse;
    public bool canDoubleAttack;
    public bool isStopped;
    public int numTurnsOnBoard;

    public bool hasImpetus;
    public bool hasProvoke;
    public bool hasshield;
    public bool hasexternal;

    protected Stat attackStat;
    protected Stat healthStat;
    protected Action<int, int> onAttackStatChangedDelegate;
    protected Action<int, int> onHealthStatChangedDelegate;

    /// <summary>
    /// Every creature ability; without one set in the scene, the assets under
    /// Resources/CreatureAbilities.
    /// </summary>
    public CreatureAbilitiesList allCreatureAbilities
    {
        get
        {
            if (_allCreatureAbilities == null)
            {
                _allCreatureAbilities = ScriptableObject.CreateInstance<CreatureAbilitiesList>();
                _allCreatureAbilities.allAcreaturesabilities.AddRange(Resources.LoadAll<CreatureAbilities>("CreatureAbilities"));
            }
            return _allCreatureAbilities;
        }
    }

    protected virtual void Awake()
    {
        gameUI = FindObjectOfType<GameUI>();
    }

    /// <summary>
    /// On the board the creature gets its state icon slots, and an ability used on entering the
    /// board sets it up.
    /// </summary>
    void Start()
    {
        var states = FindObjectOfType<StateHandler>();
        if (states != null) states.AddCard(ownerPlayer != null, card.instanceId);
        if (creatureAbilities != null && creatureAbilities.timeToUseAbilties == TimeToUseAbilties.OnEnterBattleZone)
            RunHook(() => creatureAbilities.Init(this));
    }

    public virtual void PopulateWithInfo(RuntimeCard card)
    {
        this.card = card;
        var config = GameManager.Instance.config;
        var _card = config.GetCard(card.cardId);

        if (card.creatureAbilities == null)
            card.SetupCreatureAbilitie();
        creatureAbilities = card.creatureAbilities;
        if (creatureAbilities != null && creatureAbilities.IDAbilities != null)
            idAbilities = new List<IDAbility>(creatureAbilities.IDAbilities);

        if (nameText != null) nameText.text = CustomLocalization.Instance != null ? CustomLocalization.Instance.GetText(_card.name) : _card.name;
        var cost = _card.costs.Find(x => x is PayResourceCost) as PayResourceCost;
        if (manaText != null && cost != null) manaText.text = cost.value.ToString();

        attackStat = card.namedStats.GetValueOrDefault("Attack");
        healthStat = card.namedStats.GetValueOrDefault("Life");
        UpdateStatText(attackText, attackStat);
        UpdateStatText(healthText, healthStat);
        onAttackStatChangedDelegate = (oldValue, newValue) => UpdateStatText(attackText, attackStat);
        onHealthStatChangedDelegate = (oldValue, newValue) =>
        {
            UpdateStatText(healthText, healthStat);
            if (healthStat.effectiveValue <= 0) Die();
        };
        if (attackStat != null) attackStat.onValueChanged += onAttackStatChangedDelegate;
        if (healthStat != null) healthStat.onValueChanged += onHealthStatChangedDelegate;

        var subtypes = config.keywords.Find(x => x.name == "Subtypes");
        foreach (var keyword in card.keywords.Where(x => subtypes != null && x.keywordId == subtypes.id))
        {
            var value = subtypes.values[keyword.valueId].value;
            hasImpetus |= value == "Impetus";
            hasProvoke |= value == "Provoke";
            hasshield |= value == "Shield";
            hasexternal |= value == "External";
        }
        if (shieldSprite != null) shieldSprite.gameObject.SetActive(hasProvoke);

        _cardOwner = ownerPlayer != null ? CardOwner.Player : CardOwner.Opponent;
        // A creature acts from its owner's next turn on; one with Impetus at once.
        isPlayable = hasImpetus && ownerPlayer != null;
        if (isPlayable) StopSleepingParticles();
        SetHighlightingEnabled(isPlayable);
        if (gameUI != null)
            gameUI.SetCardInfoPopup(_card.name, _card.GetStringProperty("Text"), ownerPlayer != null ? gameUI.playerPlayedCardInfoPopupPrefab : gameUI.enemyPlayedCardInfoPopupPrefab, ownerPlayer != null, 6.0f, false);
    }

    /// <summary>At 0 life the creature leaves its board.</summary>
    void Die()
    {
        var local = ownerPlayer != null ? ownerPlayer : DemoHumanPlayer.Instance;
        if (ownerPlayer != null) local.NewArrangmentPlayer(this);
        else if (local != null) local.NewArrangmentOpponent(this);
        (ownerPlayer != null ? EventManager.PlayerCardDestorySoundEvent : EventManager.CardDestorySoundEvent)?.Invoke();
        Destroy(gameObject, 0.5f);
    }

    /// <summary>Pressing the local player's ready creature starts aiming its attack.</summary>
    public void OnMouseDown()
    {
        // A creature pressed while an ability waits for its pick is that ability's selected card.
        var selecting = ItemsGenerator.instance != null ? ItemsGenerator.instance.selectingItem : null;
        if (selecting != null)
        {
            ItemsGenerator.instance.selectingItem = null;
            RunHook(() => selecting.OnSelectCard(new List<BoardCreature> { this }, DemoHumanPlayer.Instance.playernetId));
            return;
        }
        if (ownerPlayer == null || !ownerPlayer.CanAct() || !isPlayable || targetingArrowPrefab == null) return;
        targetingArrow = Instantiate(targetingArrowPrefab, transform.position, Quaternion.identity).GetComponent<TargetingArrow>();
    }

    /// <summary>Releasing the arrow attacks the opponent or the opponent's creature it points at.</summary>
    public void OnMouseUp()
    {
        if (targetingArrow == null) return;
        if (targetingArrow.selectedPlayer != null && !targetingArrow.selectedPlayer.IsBottom)
            ownerPlayer.FightPlayer(this);
        else if (targetingArrow.selectedCard != null && targetingArrow.selectedCard.ownerPlayer == null)
            ownerPlayer.FightCreature(this, targetingArrow.selectedCard);
        Destroy(targetingArrow.gameObject);
        targetingArrow = null;
    }

    /// <summary>An arrow's target entering this creature selects it.</summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        var arrow = collider.transform.parent != null ? collider.transform.parent.GetComponent<TargetingArrow>() : null;
        if (arrow != null) arrow.OnCardSelected(this);
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        var arrow = collider.transform.parent != null ? collider.transform.parent.GetComponent<TargetingArrow>() : null;
        if (arrow != null) arrow.OnCardUnselected(this);
    }

    /// <summary>Shows the stat's current value in the text.</summary>
    public void UpdateStatText(TextMeshPro text, Stat stat)
    {
        if (text != null && stat != null)
            text.text = stat.effectiveValue.ToString();
    }

    public void SetHighlightingEnabled(bool enabled)
    {
        if (glowSprite != null)
            glowSprite.enabled = enabled;
    }

    public void StopSleepingParticles()
    {
        if (sleepingParticles != null)
            sleepingParticles.SetActive(false);
    }

    public virtual void OnStartTurn()
    {
        numTurnsOnBoard++;
        isAttacked = false;
        isAbilityUse = false;
        if (ownerPlayer != null && !isStopped)
        {
            StopSleepingParticles();
            isPlayable = true;
            SetHighlightingEnabled(true);
        }
        if (creatureAbilities != null && (creatureAbilities.timeToUseAbilties == TimeToUseAbilties.OnEnterBattleZoneAndOnStartTurn || creatureAbilities.timeToUseAbilties == TimeToUseAbilties.OnStartTurnAndOnattack))
            UseAbility();
    }

    /// <summary>Fires the ability over the boards as they are: the opponent's creatures and its owner's.</summary>
    public void UseAbility()
    {
        var local = ownerPlayer != null ? ownerPlayer : DemoHumanPlayer.Instance;
        var own = Creatures(ownerPlayer != null ? local.playerBoardCards : local.opponentBoardCards);
        var other = Creatures(ownerPlayer != null ? local.opponentBoardCards : local.playerBoardCards);
        if (creatureAbilities.checkAbilities(own.Count, other.Count))
            RunHook(() => creatureAbilities.CheckCards(this, other, own));
    }

    /// <summary>The creatures among the board views, as the abilities take them (an ability card is none).</summary>
    static List<BoardCreature> Creatures(List<BoardCreature> views)
    {
        return views.Where(x => x != null && x.card.cardType.name == "Creature").ToList();
    }

    /// <summary>
    /// Runs a hook of an ability on this side's copy of the match, where the board views are, and
    /// sends what it changed to the server so that the match itself changes: the attack and life
    /// of the cards on the boards, and the cards it returned to their owner's hand. One side sends
    /// it: the active player's, or the human's in a match against the AI.
    /// </summary>
    protected void RunHook(Action hook)
    {
        var local = DemoHumanPlayer.Instance;
        int Value(RuntimeCard card, string stat) => card.namedStats.TryGetValue(stat, out Stat value) ? value.effectiveValue : 0;
        var before = local.boardZone.cards.Concat(local.opponentBoardZone.cards).ToDictionary(x => x, x => (attack: Value(x, "Attack"), life: Value(x, "Life")));
        hook();
        if (!local.isActivePlayer && !PhotonNetworkManager.Instance.AI) return;
        foreach (var (card, stats) in before)
        {
            bool returned = card.ownerPlayer.namedZones["Hand"].cards.Contains(card);
            int attack = Value(card, "Attack") - stats.attack, life = Value(card, "Life") - stats.life;
            if (returned || attack != 0 || life != 0)
                local.manager.Rpc_OnHookChange(card.ownerPlayer.netId, card.instanceId, attack, life, returned);
        }
    }

    public virtual void OnEndTurn()
    {
        SetHighlightingEnabled(false);
    }

    public virtual void OnStartDrawCard()
    {
    }

    /// <summary>Lets the creature attack a second time this turn (or takes that back).</summary>
    public void DoubleAttack(bool value, Color color)
    {
        canDoubleAttack = value;
        if (glowSprite != null) glowSprite.color = color;
    }

    /// <summary>Stops the creature from acting (or frees it).</summary>
    public void stopCard(bool value, Color color)
    {
        isStopped = value;
        if (value) isPlayable = false;
        if (glowSprite != null) glowSprite.color = color;
    }

    /// <summary>Plays the ability's attack on a player avatar.</summary>
    public void AttackOnPlayerUsingAbility(Transform target, bool isPlayerAttack)
    {
        if (target == null) return;
        var start = transform.position;
        transform.DOMove(target.position, 0.25f).OnComplete(() => transform.DOMove(start, 0.25f));
    }

    public void GetDestroy()
    {
        Destroy(gameObject);
    }

    protected virtual void OnDestroy()
    {
        if (attackStat != null) attackStat.onValueChanged -= onAttackStatChangedDelegate;
        if (healthStat != null) healthStat.onValueChanged -= onHealthStatChangedDelegate;
        if (ItemsGenerator.instance != null) ItemsGenerator.instance.cards.Remove(this);
        var states = FindObjectOfType<StateHandler>();
        if (states != null && card != null) states.ClearCardIcon(ownerPlayer != null, card.instanceId);
    }
}
