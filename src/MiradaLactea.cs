/*
 * Turns the object toward the player every frame, with Slerp at rotVelocidad*deltaTime, so it
 * eases into the new direction.
 */
using UnityEngine;

public class MiradaLactea : MonoBehaviour
{
    public float rotVelocidad;

    void Start()
    {
        
    }
    void Update()
    {
        Vector3 direction = Movement.posicion - transform.position;
        Debug.DrawRay(transform.position, direction);
        Quaternion rotacion = Quaternion.LookRotation(direction);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotacion, rotVelocidad*Time.deltaTime);
    }
}
