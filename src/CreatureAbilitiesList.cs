using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The asset listing every creature ability; a board card takes the entry whose CardName is its
/// card's "AbilityName".
/// </summary>
[CreateAssetMenu(fileName = "AllCreatureAbilities", menuName = "CreatureAbility/AllCreatureAbilities")]
public class CreatureAbilitiesList : ScriptableObject
{
    public List<CreatureAbilities> allAcreaturesabilities = new List<CreatureAbilities>();
}
