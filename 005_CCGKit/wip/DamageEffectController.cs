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
    /// Shows value on target, as a buff or as damage, with the effect travelling from source.
    /// </summary>
    public void vfxCreatureablilityAttack(GameObject source, GameObject target, int value, bool isBuff, bool isPlayer)
    {
        var prefab = isBuff ? buffEffectPrefab : damageEffectPrefab;
        if (prefab != null && target != null)
        {
            var effect = Instantiate(prefab, source != null ? source.transform.position : target.transform.position, Quaternion.identity);
            effect.transform.position = target.transform.position;
            Destroy(effect, 2f);
        }
        Debug.Log((isBuff ? "Buff " : "Damage ") + value + " on " + (target != null ? target.name : "nothing"));
    }
}
