/*
 * Exposes a serialized list of body-part GameObjects for other components to use.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharcterBodyParts : MonoBehaviour
{
    public List<GameObject> m_BodyParts;
}
