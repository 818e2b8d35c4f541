using UnityEngine;

/// <summary>
/// Custom <see cref="TargetingArrow"/> that is used for the opponent player.
/// </summary>
public class OpponentTargetingArrow : TargetingArrow
{
    /// <summary>
    /// Unlike the base class, in this derived class we don't need to track user input to draw the arrow. So the <see cref="TargetingArrow.Update"/>
    /// method is overriden to do nothing.
    /// </summary>
    protected override void Update()
    {
    }

    /// <summary>
    /// Overriden to scroll the texture that makes up the arrow over time.
    /// </summary>
    protected override void LateUpdate()
    {
        // The offset advances at uvAnimationRate per second; e.g. rate 2 moves it 2 units each
        // second, whatever the frame rate.
        uvOffset += uvAnimationRate * Time.deltaTime;
        lineRenderer.material.SetTextureOffset("_MainTex", uvOffset);
    }

    /// <summary>
    /// Calls the base <see cref="TargetingArrow.UpdateLength"/> and <see cref="TargetingArrow.CreateTarget"/> methods.
    /// </summary>
    public void SetTarget(GameObject go)
    {
        // World position of the target; the arrow length and the target marker both use this same
        // point.
        var screenTargetPosition = go.transform.position;

        UpdateLength(screenTargetPosition);
        CreateTarget(screenTargetPosition);
    }
}
