using System.Collections.Generic;
using CCGKit;
using UnityEngine;

/// <summary>
/// Flags that keep the board still while effects play, and the cards already hit by the current
/// ability effect.
/// </summary>
public class VfxHandlerScript : MonoBehaviour
{
    public static VfxHandlerScript Instance;

    public CameraShake cameraShake;
    public bool abilityinuse;
    public bool cardMove;
    public bool vfxdone = true;
    public bool isPreviewPopupActive;
    public List<RuntimeCard> vfxAffectedCardId = new List<RuntimeCard>();

    void Awake()
    {
        Instance = this;
        if (cameraShake == null) cameraShake = FindObjectOfType<CameraShake>();
    }
}
