using CCGKit;

using UnityEngine;


/**
 * The graphical representation of a card of type Spell. It is used by
 * a player to target a creature with this spell.
 */
public class BoardSpell : MonoBehaviour
{
	/** Reference to the targeting arrow of this board spell. */
	public TargetingArrow targetingArrow;

	// Used to assign the spell to the card when this object gets
	// spawned from a card on the other player's hand.
	private HandCard handCard;

	void OnEnable ()
	{
		// Cached on enable; stays null when this object carries no HandCard component.
		handCard = GetComponent<HandCard> ();

		// If the collider stays enabled then the drag and drop functionality
		// targets this game object instead of the card on hand.
		GetComponent<BoxCollider2D> ().enabled = false;
	}

	void OnDestroy ()
	{
		// If the target arrow is still there and hasn't been detached when the
		// board spell gets destroyed then also destroy the arrow.
		if (targetingArrow != null) {
			Destroy (targetingArrow.gameObject);
			// Cleared so a later check against this field never sees the destroyed arrow.
			targetingArrow = null;
		}
	}
}
