/*
 * Stores the camera rig's start and target rotations as Vector3 values.
 */
using UnityEngine;

public partial class ParticleForceFieldsDemo_CameraRig
{
    private Vector3 startRotation;
    private Vector3 targetRotation;
}
