using UnityEngine;

public partial class EnvMapAnimator
{
    /// <summary>Degrees per second about each axis.</summary>
    public Vector3 RotationSpeeds;
}
