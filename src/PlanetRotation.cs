/*
 * Orbits this object around target, about the target's forward axis, at speed degrees per second.
 */
using UnityEngine;

public class PlanetRotation : MonoBehaviour
{
    public Transform target;
    public int speed;
    
    void Update()
    {
        transform.RotateAround(target.transform.position, target.transform.forward, speed * Time.deltaTime);
    }
}
