using UnityEngine;

/// <summary>
/// Plays the hit or heal effect of a creature ability from one card to another.
/// </summary>
public class DamageEffectController : MonoBehaviour
{
    public static DamageEffectController Instance;

    public GameObject damageEffectPrefab;
    public GameObject buffEffectPrefab;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows abilityValMin on target, as a buff or as damage, with the effect travelling from source;
    /// when attackupdated, the attack change abilityAttackVal is shown too.
    /// </summary>
    public void vfxCreatureablilityAttack(GameObject source, GameObject target, int abilityValMin, bool increase, bool attackupdated, int abilityAttackVal = 0)
    {
        var prefab = increase ? buffEffectPrefab : damageEffectPrefab;
        if (prefab != null && target != null)
        {
            var effect = Instantiate(prefab, source != null ? source.transform.position : target.transform.position, Quaternion.identity);
            effect.transform.position = target.transform.position;
            Destroy(effect, 2f);
        }
        Debug.Log((increase ? "Buff " : "Damage ") + abilityValMin + (attackupdated ? " attack " + abilityAttackVal : "") + " on " + (target != null ? target.name : "nothing"));
    }
}
