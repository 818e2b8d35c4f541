using UnityEngine;

/// <summary>What the character wears in each clothing slot.</summary>
public class Equipment : MonoBehaviour
{
    public GameObject wornLegs;
    public GameObject wornChest;
    public GameObject wornBoots;
    public GameObject wornHair;
}
