/*
 * Moves a body in the x-y plane inside a rectangle while keeping it distancia ahead of the player
 * in depth. The static timer runs a 10-second cycle. The body moves for the first 4 seconds unless
 * cambioAtaques.estornudo is set, then stands still, and a new direction is chosen each time the
 * cycle wraps. Limites clamps the body to limitemin and limitemax and reverses the axis that went
 * past them.
 */
using UnityEngine;

public class Movimiento : MonoBehaviour
{
    private Rigidbody rb;
    public float distancia;
    private float movX, movY;
    public Vector2 limitemin, limitemax;
    public int velocidad;
    /// <summary>
    /// It is static, so every Movimiento instance shares one timer and other scripts can read it.
    /// </summary>
    public static float timer=0;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        timer += Time.deltaTime; 
        Limites();
        transform.position=new Vector3(transform.position.x, transform.position.y, Movement.posicion.z+distancia);
        if(timer<4 && cambioAtaques.estornudo==false)
        {
            rb.velocity = new Vector3(velocidad*movX, velocidad*movY, rb.velocity.z);
            
        }
        else
        {
            rb.velocity= new Vector3(0,0,0);
        }

        if(timer>10)
        {
            // Each axis gets -1, 0 or 1, stored as a float; a 0,0 roll becomes -1,1, so a new
            // direction never means standing still.
            movX = Random.Range(-1,2);
            movY = Random.Range(-1,2);
            if(movX==0 & movY==0)
            {
                movX-=1;
                movY+=1;
            }
            timer=0;
            
        }

    }

    private void Limites()
    {
        if(transform.position.x<limitemin.x)
        {
            transform.position= new Vector3(limitemin.x, transform.position.y, transform.position.z);
            // The position was just clamped, so this test passes and the direction on that axis
            // flips; the velocity set later in Update then uses the reversed sign.
            if(transform.position.x>=limitemin.x)
            {
                movX *= -1;
            }
        }

        if(transform.position.x>limitemax.x)
        {
            transform.position= new Vector3(limitemax.x, transform.position.y, transform.position.z);
            if(transform.position.x>=limitemax.x)
            {
                movX *= -1;
            }
        }

        if(transform.position.y<limitemin.y)
        {
            transform.position= new Vector3(transform.position.x, limitemin.y, transform.position.z);
            if(transform.position.y>=limitemin.y)
            {
                movY *= -1;
            }
        }

        if(transform.position.y>limitemax.y)
        {
            transform.position= new Vector3(transform.position.x, limitemax.y, transform.position.z);
            if(transform.position.y>=limitemax.y)
            {
                movY *= -1;
            }
        }
    }
}
