using System;
using UnityEngine;

/// <summary>
/// One face feature's pair of blend-shape indices with its timing and curve. It is serializable so
/// it can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class BlendShapeDataClass
{
    public enum FaceMorphFeature
    {
        Eyes,
        Nose,
        Lips,
        EyeBrows,
        Face
    }

    public FaceMorphFeature _FaceMorphFeature; // To know which feature from the above list.
    public int f_BlendShapeOne; // This int holds the info of the index in the blend shape list.
    public int f_BlendShapeTwo; // This int too holds the info of the index.
    public float m_BlendTime; // This float is the blending time of each blend shapes.

    public AnimationCurve m_AnimCurve; // Here is where you can customize the animation curves.
}
