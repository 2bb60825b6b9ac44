/*
 * Runs a boss sequence timed against maxtime. Until maxtime the boss is parked far along z. It is
 * then pushed backward by an impulse every frame for 5 seconds, eases to 110 units ahead of the
 * camera over 2 seconds, and moves along z at velocidad for 30 seconds while summoning ordeñador,
 * every 2 s for the first 15 seconds and every 1 s for the next 15. After that it clears
 * Enemy1.spawBoss, charges forward and is destroyed 10 seconds later.
 */
using UnityEngine;

public class evento20 : MonoBehaviour{
    
    public float distanciaY;
    public float velocidad;
    public GameObject ordeñador;
    Rigidbody rb;
    public float timer;

    public float maxtime;
    
    public float embestida;
    private float tiempoInvocacion;

    void Start()
    { 
        
        rb = GetComponent<Rigidbody>();
    }
    void Update()
    {
        timer += Time.deltaTime;

        // x and y follow the camera every frame, so the later phases only change z, except the
        // parking step, which overwrites the whole position.
        transform.position = new Vector3(camara.Camara.transform.position.x,camara.Camara.transform.position.y + distanciaY, transform.position.z);
        if(timer < maxtime)
        { 
            transform.position = Vector3.forward * 5000;
        }
        else if(timer > maxtime && timer < maxtime + 5)
        { 
        rb.AddForce(Vector3.back * embestida, ForceMode.Impulse);
        }

        else if(timer > maxtime + 5 && timer < maxtime + 7)
        { 
            rb.velocity = Vector3.zero;
            Vector3 vectorfinal = new Vector3(camara.Camara.transform.position.x,camara.Camara.transform.position.y + distanciaY, camara.Camara.transform.position.z + 110);
            transform.position= Vector3.Lerp(transform.position, vectorfinal, 5* Time.deltaTime);
        }

        else if(timer > maxtime + 7 && timer < maxtime + 37)
        { 
        rb.velocity = new Vector3(0,0,velocidad);
        }
        
        else if(timer > maxtime + 37)
        {
            Enemy1.spawBoss = false;
            rb.AddForce(Vector3.forward * embestida, ForceMode.Impulse);
            Destroy(this.gameObject,10);
        }

        if(timer > maxtime + 7 && timer < maxtime + 22)
        {
            Enemy1.spawBoss = true;
            Invocar(2);
        }
        else if(timer > maxtime + 22 && timer < maxtime + 37)
        {
            Invocar(1);
        }
    }

    void Invocar (int cadenciaInvocacion){

        if(Time.time> tiempoInvocacion){
            Instantiate(ordeñador, transform.position, Quaternion.identity);
            tiempoInvocacion = Time.time + cadenciaInvocacion;
        }
    }
}
