/*
 * Spins the text's environment map: each frame, Start turns elapsed time times RotationSpeeds on
 * each axis into a rotation matrix and writes it to _EnvMatrix.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public partial class EnvMapAnimator : MonoBehaviour
{
    private TMP_Text m_textMeshPro;
    private Material m_material;


    void Awake()
    {
        m_textMeshPro = GetComponent<TMP_Text>();
        // This is the shared font material, so all text using it rotates too.
        m_material = m_textMeshPro.fontSharedMaterial;
    }


    IEnumerator Start()
    {
        Matrix4x4 matrix = new Matrix4x4();

        while (true)
        {
            matrix.SetTRS(Vector3.zero, Quaternion.Euler(Time.time * RotationSpeeds.x, Time.time * RotationSpeeds.y, Time.time * RotationSpeeds.z), Vector3.one);
            m_material.SetMatrix("_EnvMatrix", matrix);

            yield return null;
        }
    }
}
