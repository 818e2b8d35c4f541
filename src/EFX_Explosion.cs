/*
 * Plays one random clip from Sounds at the spawn point and pushes every Rigidbody found within
 * Radius outward with AddExplosionForce, once, when the object starts.
 */
using UnityEngine;

public class EFX_Explosion : MonoBehaviour
{
    public int Force;
    public int Radius;
    public AudioClip[] Sounds;
    // Use this for initialization
    void Start()
    {
        Vector3 pos = transform.position;
        Collider[] objects = Physics.OverlapSphere(pos, Radius);
        if (Sounds.Length > 0)
        {
            // Random.Range with int bounds excludes the maximum, so the index always falls within
            // Sounds.
            AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], transform.position);
        }
        foreach (Collider cl in objects)
        {
            if (cl.GetComponent<Rigidbody>())
            {
                // An upwards modifier of 3 lifts objects as well as pushing them away from pos.
                cl.GetComponent<Rigidbody>().AddExplosionForce(Force, pos, Radius, 3.0F);
            }
        }

    }
}
