using UnityEngine;

/// <summary>
/// The arrow drawn from a card to what it targets. It follows the pointer while the player aims
/// and reports the player avatars and creatures it enters and leaves.
/// </summary>
public class TargetingArrow : MonoBehaviour
{
    public LineRenderer lineRenderer;
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public GameObject targetPrefab;

    protected Vector2 uvOffset = Vector2.zero;
    protected GameObject target;

    public PlayerAvatar selectedPlayer { get; protected set; }
    public BoardCreature selectedCard { get; protected set; }

    protected virtual void Update()
    {
        var mousePosition = Camera.main != null ? Camera.main.ScreenToWorldPoint(Input.mousePosition) : Input.mousePosition;
        mousePosition.z = 0;
        UpdateLength(mousePosition);
        CreateTarget(mousePosition);
    }

    protected virtual void LateUpdate()
    {
        uvOffset += uvAnimationRate * Time.deltaTime;
        if (lineRenderer != null && lineRenderer.material != null)
            lineRenderer.material.SetTextureOffset("_MainTex", uvOffset);
    }

    /// <summary>Stretches the arrow from its own position to the given point.</summary>
    protected void UpdateLength(Vector3 targetPosition)
    {
        if (lineRenderer == null) return;
        lineRenderer.SetPosition(0, transform.position);
        lineRenderer.SetPosition(1, targetPosition);
    }

    /// <summary>Puts the target marker at the given point.</summary>
    protected void CreateTarget(Vector3 targetPosition)
    {
        if (target == null && targetPrefab != null)
            target = Instantiate(targetPrefab, targetPosition, Quaternion.identity, transform);
        if (target != null)
            target.transform.position = targetPosition;
    }

    public virtual void OnPlayerSelected(PlayerAvatar avatar)
    {
        selectedPlayer = avatar;
    }

    public virtual void OnPlayerUnselected(PlayerAvatar avatar)
    {
        if (selectedPlayer == avatar)
            selectedPlayer = null;
    }

    public virtual void OnCardSelected(BoardCreature creature)
    {
        selectedCard = creature;
    }

    public virtual void OnCardUnselected(BoardCreature creature)
    {
        if (selectedCard == creature)
            selectedCard = null;
    }
}
