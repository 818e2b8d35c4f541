using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "TestSelectionCard", menuName = "CreatureAbility/TestSelectionCard")]
public class TestSelectionCard : CreatureAbilities
{
	public Color enableColor;
	BoardCreature Creature;

	/// <summary>
	///                       CheckCards does the script stuff on each card
	///CheckCards returns boolean value which help when card wants to disable
	/// </summary>
	/// <param name="creature">creature that needs to be check</param>
	/// <returns>returns true for run card ability otherwise false</returns>
	public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
	{
		// instantiate and active cards stopping panel
		ItemsGenerator.instance.GetSelectingItem(this);
		// OnSelectCard uses this as the damage source, so CheckCards must run on this instance
		// first.
		Creature = creature;
		
		return true;
	}

    /// <summary>
    /// Each chosen creature loses ConstantValue life; unlike SandNumb, no event is queued for the
    /// other player.
    /// </summary>
    public override void OnSelectCard(List<BoardCreature> creaturesSelected, int playerNetID)
    {
            foreach (BoardCreature creature in creaturesSelected)
            {
			    UpdateLife(-ConstantValue, creature.card, Creature.card);

            }
    }
}
