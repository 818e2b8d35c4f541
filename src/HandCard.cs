using UnityEngine;

/// <summary>
/// A card in the local player's hand: it can be dragged onto the board zone.
/// </summary>
public class HandCard : MonoBehaviour
{
    public DemoHumanPlayer ownerPlayer;
    public GameObject boardZone;

    /// <summary>The card follows the pointer while it is dragged.</summary>
    public void OnMouseDrag()
    {
        if (Camera.main == null) return;
        var position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    /// <summary>Dropped on the board zone the card is played; anywhere else it goes back to the hand.</summary>
    public void OnMouseUp()
    {
        // The card's own collider would be hit first, so it is out of the way for the check.
        var own = GetComponent<Collider2D>();
        if (own != null) own.enabled = false;
        var hit = Physics2D.Raycast(transform.position, Vector2.zero);
        if (own != null) own.enabled = true;
        if (hit && hit.collider.gameObject == boardZone)
            ownerPlayer.PlayCard(GetComponent<CardView>());
        else
            ownerPlayer.RearrangeHand();
    }
}
