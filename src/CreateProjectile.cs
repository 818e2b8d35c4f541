/*
 * Spawns a copy of Fireball at this object's position on a repeating timer, and keeps at most one
 * live copy, so a new one appears only after the last is destroyed.
 */
using UnityEngine;


public class CreateProjectile : MonoBehaviour
{

    public float Time = 1.0f;
    public Rigidbody Fireball;
    private Rigidbody Instance;
    private bool CreateInstances = true;
    
    void Start()
    {

        // Time serves as both the first delay and the repeat interval, in seconds.
        InvokeRepeating("Create",Time,Time);
    }
    
    void Update()
    {
        if(Instance == null)
        {
            CreateInstances = true;
        }
    }
    
    void Create(){
        if(CreateInstances){
            Instance = Instantiate(Fireball, transform.position, transform.rotation);
            CreateInstances = false;
            Instance.transform.SetParent(transform);
        }
    }
}
