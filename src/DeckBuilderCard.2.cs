using UnityEngine;

public partial class DeckBuilderCard
{
    /// <summary>Where the card sat in its cell when the drag began.</summary>
    private Vector2 initialPos;
}
