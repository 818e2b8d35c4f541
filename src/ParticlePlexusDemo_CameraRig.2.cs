/*
 * Stores the camera rig's start and target rotations as Vector3 values.
 */
using UnityEngine;

public partial class ParticlePlexusDemo_CameraRig
{
    private Vector3 startRotation;
    private Vector3 targetRotation;
}
