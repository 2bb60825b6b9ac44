/*
 * Runs a timed portal event that follows the camera, 7 units above it and 5 ahead of the player's
 * z. It starts at zero scale, plays particles, grows between 1.5 and 3 seconds, fires one
 * balapodrida at 4 seconds, then shrinks after 5.5 seconds and is destroyed.
 */
using UnityEngine;

public class evento19 : MonoBehaviour
{
    public GameObject balapodrida;
    public ParticleSystem particulaPortal;
    Vector3 guardarescala;

    public float timer;
    void Awake()
    {
        // Awake saves the authored scale before zeroing it, so the grow step has a size to reach.
        guardarescala = transform.localScale; 
        transform.localScale = Vector3.zero;
    }

    void Update()
    {
        timer += Time.deltaTime;
        transform.position = new Vector3(camara.Camara.transform.position.x,camara.Camara.transform.position.y + 7, Movement.posicion.z+5);

        if (timer<0.5f)
        {
            particulaPortal.Play();
        }
        
        if(timer >1.5 && timer <3)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, guardarescala, 2 * Time.deltaTime);
        }
        // Spawns one shot, on the frame in which timer passes 4 s, whatever the frame rate.
        if(timer > 4 && timer - Time.deltaTime <= 4)
        {
            Instantiate(balapodrida, transform.position, Quaternion.identity);
        }
        if(timer >4 && timer < 4.5f)
        {
            particulaPortal.Play();
        }

        if(timer >5.5f)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, 2 * Time.deltaTime);
            Destroy(this.gameObject,8);
        }
    }
} // end evento19
