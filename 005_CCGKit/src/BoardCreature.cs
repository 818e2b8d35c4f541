using System;
using System.Collections.Generic;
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

    public virtual void PopulateWithInfo(RuntimeCard card)
    {
        this.card = card;
        var _card = GameManager.Instance.config.GetCard(card.cardId);

        if (card.creatureAbilities == null)
            card.SetupCreatureAbilitie();
        creatureAbilities = card.creatureAbilities;
        if (creatureAbilities != null && creatureAbilities.IDAbilities != null)
            idAbilities = new List<IDAbility>(creatureAbilities.IDAbilities);

        if (nameText != null) nameText.text = CustomLocalization.Instance != null ? CustomLocalization.Instance.GetText(_card.name) : _card.name;
        var cost = _card.costs.Find(x => x is PayResourceCost) as PayResourceCost;
        if (manaText != null && cost != null) manaText.text = cost.value.ToString();

        attackStat = card.namedStats["Attack"];
        healthStat = card.namedStats["Life"];
        UpdateStatText(attackText, attackStat);
        UpdateStatText(healthText, healthStat);
        onAttackStatChangedDelegate = (oldValue, newValue) => UpdateStatText(attackText, attackStat);
        onHealthStatChangedDelegate = (oldValue, newValue) => UpdateStatText(healthText, healthStat);
        attackStat.onValueChanged += onAttackStatChangedDelegate;
        healthStat.onValueChanged += onHealthStatChangedDelegate;

        _cardOwner = ownerPlayer != null ? CardOwner.Player : CardOwner.Opponent;
        SetHighlightingEnabled(false);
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
    }
}
