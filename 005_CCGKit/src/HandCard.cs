using UnityEngine;

/// <summary>
/// A card in the local player's hand: it can be dragged onto the board zone.
/// </summary>
public class HandCard : MonoBehaviour
{
    public DemoHumanPlayer ownerPlayer;
    public GameObject boardZone;
}
