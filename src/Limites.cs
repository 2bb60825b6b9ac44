/*
 * Each frame, moves this object to target's z while keeping its own x and y.
 */
using UnityEngine;

public class Limites : MonoBehaviour
{
    public GameObject target;
    void Start()
    {
        
    }
    void Update()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, target.transform.position.z);
    }
}
