/*
 * Moves a smoke puff forward at velocidad along z with a random x and y drift between -1.5 and
 * 1.5. Each physics step it grows its uniform scale by velocidadAumento until the next value would
 * reach aumentomax, and it requests destruction tiempoDestruccion seconds out.
 */
using UnityEngine;

public class humoCaliente : MonoBehaviour
{

    Rigidbody rb;
    public float velocidad;
    float aumento;
    public float velocidadAumento;
    public float tiempoDestruccion;
    public float aumentomax;
    float velocidadX;
    float velocidadY;
    // Start is called before the first frame update
    void Start()
    {
        velocidadX = Random.Range(-1.5f, 1.5f);
        velocidadY = Random.Range(-1.5f, 1.5f);
        rb = GetComponent<Rigidbody>();
    }
    private void FixedUpdate()
    {

        rb.velocity = new Vector3(velocidadX, velocidadY, velocidad);

        aumento += velocidadAumento;

        if(aumento<aumentomax)
        {
            transform.localScale = new Vector3(aumento, aumento, aumento);
        }

        Destroy(gameObject, tiempoDestruccion);
    }
}
