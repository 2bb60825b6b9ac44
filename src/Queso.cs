/*
 * Homing projectile that moves forward each frame and turns toward rigidbodies tagged enemy within
 * radio. It removes itself with a particle effect when it touches an enemy, whether as a collision
 * or a trigger. Enemy health scripts subtract its static daño of 30.
 */
using UnityEngine;
public class Queso : MonoBehaviour
{
    public ParticleSystem particulas;
    public static int daño=30;
    public float velocidad;
    public float rotacionspeed;
    public float radio;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The sphere is sampled before this frame's move, so targets are found around the previous
        // position.
        Collider[] hayObjetos = Physics.OverlapSphere(transform.position, radio);
        transform.Translate(Vector3.forward * velocidad * Time.deltaTime);
        foreach (var personaje in hayObjetos)
        {
            Rigidbody rb = personaje.GetComponent<Rigidbody>();
            if (rb!=null)
            {
                if (rb.tag == "enemy")
                {
                    // For each enemy in range the heading slerps a fraction rotacionspeed ×
                    // deltaTime toward it and the projectile steps forward again. Each enemy found
                    // therefore adds one more forward step this frame.
                    Quaternion lookRotation = Quaternion.LookRotation(personaje.transform.position - transform.position);
                    transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, rotacionspeed * Time.deltaTime);
                    transform.Translate(Vector3.forward * velocidad * Time.deltaTime);
                }
            }
        }

        // Schedules removal 5 seconds out so a projectile that hits nothing does not persist.
        Destroy(gameObject,5f);
    }
    private void OnDrawGizmos(){
        Gizmos.color=Color.red;
        Gizmos.DrawWireSphere(transform.position, radio);
    }
    /// <summary>
    /// Collision and trigger entries are handled the same way, so the projectile ends whichever
    /// kind of collider the enemy has.
    /// </summary>
    private void OnCollisionEnter(Collision other)    
    {
        if(other.gameObject.tag == "enemy")
        {
            Instantiate(particulas, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "enemy")
        {
            Instantiate(particulas, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
