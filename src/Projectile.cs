/*
 * Launches a rigidbody at a set velocity and, on its first collision, spawns a timed explosion,
 * frees its first child to outlive it briefly, then destroys itself.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
#pragma warning disable 0649 // Never assigned to, and will always have its default value null

    public GameObject ExplosionPrefab;
    public Vector2 Velocity;
    public float DestroyExplosion = 4.0f;
    public float DestroyChildren = 2.0f;

#pragma warning restore 0649

    private Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody>();
        rb.velocity = Velocity;
    }

    void OnCollisionEnter(Collision col)
    {
        Destroy(Instantiate(ExplosionPrefab, transform.position, ExplosionPrefab.transform.rotation), DestroyExplosion);

        // Read before DetachChildren so the reference survives the detach; the projectile needs at
        // least one child.
        Transform firstChild = transform.GetChild(0);

        transform.DetachChildren();

        Destroy(firstChild.gameObject, DestroyChildren);
        Destroy(gameObject);

    }
}
