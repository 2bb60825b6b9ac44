/*
 * Gives an asteroid a random speed of 5 to 10 on each of x and y, signed so that it heads toward
 * the camera's x and y. Each frame it pins its z to the player's and drives the Rigidbody at that
 * velocity.
 */
using UnityEngine;

public class asteroideEvento16 : MonoBehaviour
{
    Rigidbody rb;
   public float velocidadx;
    public float velocidady;

    void Start()
    {
        velocidadx = Random.Range(5,11);
        velocidady = Random.Range(5, 11);
        rb = GetComponent<Rigidbody>();
        if(transform.position.x> camara.Camara.transform.position.x)
        {
            velocidadx *= -1;
        }
        if (transform.position.y > camara.Camara.transform.position.y)
        {
            velocidady *= -1;
        }

    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(transform.position.x,transform.position.y, Movement.posicion.z);
        rb.velocity = new Vector3(velocidadx,velocidady, rb.velocity.z);
        
    }
    
}
