// Stand-in for the value types the core's Math.cs leaves out: Color32, Matrix4x4 and
// AnimationCurve (a serialized field only; nothing evaluates it).
using System;

namespace UnityEngine
{
    [Serializable]
    public partial struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        static byte ToByte(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255f);
        public static implicit operator Color32(Color c) => new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public partial struct Matrix4x4
    {
        public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

        /// <summary>Translation, then rotation, then scale, as Unity composes them.</summary>
        public void SetTRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 x = q * new Vector3(s.x, 0, 0), y = q * new Vector3(0, s.y, 0), z = q * new Vector3(0, 0, s.z);
            m00 = x.x; m01 = y.x; m02 = z.x; m03 = pos.x;
            m10 = x.y; m11 = y.y; m12 = z.y; m13 = pos.y;
            m20 = x.z; m21 = y.z; m22 = z.z; m23 = pos.z;
            m30 = 0; m31 = 0; m32 = 0; m33 = 1;
        }
    }

    [Serializable]
    public partial class AnimationCurve { }
}
