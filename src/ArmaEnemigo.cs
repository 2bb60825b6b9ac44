/*
 * Aims an enemy weapon at the player and fires in bursts, all driven by one timer, tiempoDestello.
 * Each frame Update turns toward Movement.posicion and shows the muzzle flash for the first half
 * second of the cycle. Between seconds 1 and 3 it calls disparo, which limits the fire rate with
 * CadenciaDisparo and alternates the side each bullet spawns on.
 */
using UnityEngine;

public class ArmaEnemigo : MonoBehaviour
{
    public GameObject spawnPoint, bullet;
    public float tiempoDisparo, CadenciaDisparo,cambio;
    public ParticleSystem destello;
    public float tiempoDestello, rotVelocidad;
    private static GameObject sfx_obj;
    public SFXControl sfx_control;
    private AudioSource sfx;
    void Start()
    {
        sfx_obj=GameObject.Find("sfx_object");
        sfx_control = sfx_obj.GetComponent<SFXControl>();
        sfx= GetComponent<AudioSource>();
    }
    
    void Update()
    {
        Apuntar();
        tiempoDestello += Time.deltaTime;
        if (tiempoDestello<0.5f)
        {
            var em=destello.emission;
            em.enabled = true;
        }
        else
        {
            var em=destello.emission;
            em.enabled = false;
        }
        if (tiempoDestello > 1 && tiempoDestello < 3)
        {
            disparo();
        }
        // Wraps the cycle after 9 seconds, so a two-second burst repeats every 9 seconds.
        if (tiempoDestello > 9)
        {
            tiempoDestello = 0f;
        }

    }

    void disparo()
    {
       if(Time.time > tiempoDisparo)
       {
            sfx.PlayOneShot(sfx_control.ordeñador_disparo);
            // cambio shifts the bullet sideways on x and then flips its sign, so shots alternate
            // sides of spawnPoint, for example +0.5, then -0.5.
            Instantiate (bullet,new Vector3(spawnPoint.transform.position.x+cambio,spawnPoint.transform.position.y,spawnPoint.transform.position.z),transform.rotation);
            tiempoDisparo = Time.time + CadenciaDisparo;
            cambio*=-1;
       }
    }

    void Apuntar()
    {
        Vector3 direction = Movement.posicion - transform.position;
        Debug.DrawRay(transform.position, direction);
        Quaternion rotacion = Quaternion.LookRotation(direction);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotacion, rotVelocidad*Time.deltaTime);

    }
}
