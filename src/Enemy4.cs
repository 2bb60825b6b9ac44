/*
 * Runs an enemy through a timed life. It starts hidden at zero scale, grows between 1 and 2
 * seconds, then wanders in x and y inside a rectangle with its weapon on, and after 32 seconds
 * moves at -velocidad along z and is destroyed five seconds later. Until 32 seconds it is held at
 * a fixed z offset from Movement.posicion so it keeps pace. Touching the player spawns particles
 * and destroys it.
 */
using UnityEngine;

public class Enemy4 : MonoBehaviour
{
    public ParticleSystem particulas;

    public float velocidad;
    public float aumentoEscala;
    private float tiempoMov;
    private float timer;

    public Vector2 limitMin;
    public Vector2 limitMax;
    public float distanciaZ;

    Rigidbody rb;

    public GameObject arma;

    /// <summary>
    /// Direction multipliers, each -1, 0 or 1, because Random.Range with int bounds excludes the
    /// upper bound.
    /// </summary>
    float x;
    float y;

    Vector3 guardarEscala;

    void Start()
    {
        guardarEscala = transform.localScale;

        rb = GetComponent<Rigidbody>();
        y = Random.Range(-1,2);
        x = Random.Range(-1,2);

        arma.SetActive(false);
        transform.localScale = Vector3.zero;
    }

    void Update()
    {
        tiempoMov += Time.deltaTime;
        timer += Time.deltaTime;

        // A zero pair would leave the enemy still, so both are re-rolled each frame until one axis
        // moves.
        if(x ==0 && y ==0){
            x = Random.Range(-1,2);
            y = Random.Range(-1,2);
        }

        // A new random direction is picked every 10 seconds.
        if(timer > 10){
            y = Random.Range(-1, 2);
            x = Random.Range(-1,2);
            timer = 0;
        }
        if(tiempoMov < 32){
            transform.position = new Vector3(transform.position.x,transform.position.y,  Movement.posicion.z + distanciaZ );
        }

        if(tiempoMov > 1 && tiempoMov < 2){
            // Lerps toward the saved scale; at aumentoEscala 5 and 60 fps, each frame closes about
            // 8% of the remaining gap.
            transform.localScale = Vector3.Lerp(transform.localScale, guardarEscala, aumentoEscala *Time.deltaTime);
            arma.SetActive(false);
        }
        else if (tiempoMov > 2 && tiempoMov < 32)
        {
            limit();
            rb.velocity = new Vector3(velocidad*x,velocidad*y , rb.velocity.z);
            arma.SetActive(true);
        }
        else if(tiempoMov >32)
        {
            rb.velocity = new Vector3(0,0,-velocidad);
            arma.SetActive(false);
            Destroy(gameObject, 5);
        }
    }

    /// <summary>
    /// Clamps the position into limitMin..limitMax and reverses the direction on each clamped axis,
    /// so the enemy bounces off the edges.
    /// </summary>
    void limit()
    {
        if (transform.position.x < limitMin.x)
        {
            
            transform.position = new Vector3(limitMin.x, transform.position.y , transform.position.z);
            if(transform.position.x >= limitMin.x){
            x *= -1;
            }
        }
        if (transform.position.x > limitMax.x)
        {
            transform.position = new Vector3(limitMax.x, transform.position.y , transform.position.z);
            if(transform.position.x >= limitMax.x){
            x *= -1;
            }
        }
        if (transform.position.y < limitMin.y)
        {
            transform.position = new Vector3(transform.position.x, limitMin.y, transform.position.z);
            if(transform.position.y >= limitMin.y){
            y *= -1;
            }
        }
        if (transform.position.y > limitMax.y)
        {
            transform.position = new Vector3(transform.position.x, limitMax.y, transform.position.z);
            if(transform.position.y >= limitMax.y){
            y *= -1;
            }
        }
    }
    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player")
        {
            Instantiate(particulas, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
}
