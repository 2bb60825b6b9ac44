/*
 * Orbits this object around target, about the target's up axis, at speed degrees per second.
 */
using UnityEngine;

public class CowRotation : MonoBehaviour
{
    public Transform target;
    public int speed;
    void Update()
    {
        transform.RotateAround(target.transform.position, target.transform.up, speed * Time.deltaTime);
    }
}
