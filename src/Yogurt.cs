/*
 * Homing explosive projectile. Each frame it flies forward, adds growing extra speed after 2
 * seconds, and turns toward rigidbodies tagged enemy, vaquero or Boss within radioSeguimiento.
 * After 5 seconds, or once OnTriggerEnter flags contact with a target or HzrdAsteroid, it
 * explodes. Damage falls off linearly from MaxDaño at the centre to MinDaño at radio and is
 * applied to VidaEnemy and VidaBoss components within radio. The projectile then destroys itself
 * with particles.
 */
using UnityEngine;

public class Yogurt : MonoBehaviour {
    public ParticleSystem particulas;
    private Rigidbody rb;
    public int MaxDaño;
    public int MinDaño;
    /// <summary>
    /// Static, so it holds the distance last measured by whichever yogurt most recently ran its
    /// blast loop.
    /// </summary>
    public static float distancia;
    public float velocidad;
    public float timer;
    public float acelerar;
    /// <summary>
    /// Grows by acelerar every frame after 2 seconds, so the extra speed depends on frame rate.
    /// With acelerar 0.5 at 60 fps, it adds about 30 units/s each second.
    /// </summary>
    private float GuardarAceleracion;
    public float rotacionspeed;
    public float radio;
    public float radioSeguimiento;
    private bool collisionEnemy;
    
    private static GameObject sfx_obj;
    public SFXControl sfx_control;
    // Start is called before the first frame update
    void Start()
    {
        // An object named sfx_object must be present, in this scene or carried over by
        // DontDestroyOnLoad, before this runs.
        sfx_obj = GameObject.Find("sfx_object");
        sfx_control = sfx_obj.GetComponent<SFXControl>();
        collisionEnemy = false;
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        transform.Translate(Vector3.forward * velocidad * Time.deltaTime);
        if (timer>2f)
        {
            GuardarAceleracion += acelerar;
            transform.Translate(Vector3.forward * 1f * Time.deltaTime*GuardarAceleracion);
        }

        Collider[] hayObjetos = Physics.OverlapSphere(transform.position, radioSeguimiento);
        foreach (var personaje in hayObjetos)
        {
            Rigidbody rb = personaje.GetComponent <Rigidbody>();
            if (rb != null)
            {
                if (rb.tag == "enemy")
                {
                    Quaternion lookRotation = Quaternion.LookRotation(personaje.transform.position - transform.position);
                    // Each matching body in range turns the heading a fraction rotacionspeed ×
                    // deltaTime toward itself, starting from the heading left by the previous one.
                    transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, rotacionspeed * Time.deltaTime);
                    
                }
                if (rb.tag == "vaquero")
                {
                    Quaternion lookRotation = Quaternion.LookRotation(personaje.transform.position - transform.position);
                    transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, rotacionspeed * Time.deltaTime);
                }
                if (rb.tag == "Boss")
                {
                    Quaternion lookRotation = Quaternion.LookRotation(personaje.transform.position - transform.position);
                    transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, rotacionspeed * Time.deltaTime);
                }
            }
        }
            // The blast fires on the 5-second timer or on the contact flag set by OnTriggerEnter.
            if (timer>5f||collisionEnemy)
        {
            Collider[] hayObjetos2 = Physics.OverlapSphere(transform.position, radio);
            foreach (var personaje2 in hayObjetos2)
            {
                Rigidbody rb2 = personaje2.GetComponent<Rigidbody>();
                VidaEnemy Vidaenemy = personaje2.GetComponent<VidaEnemy>();
                VidaBoss VidaBoss = personaje2.GetComponent<VidaBoss>();
                distancia = Vector3.Distance(transform.position, personaje2.transform.position);
                if (rb2 != null&&personaje2)
                {
                    Physics.Raycast(transform.position, personaje2.transform.position-transform.position);
                    Debug.DrawRay(transform.position, personaje2.transform.position - transform.position);
                    
                    if (Vidaenemy != null)
                    {
                        // Falloff is Lerp(MaxDaño, MinDaño, d/radio), floored. With MaxDaño 100,
                        // MinDaño 20 and radio 10, d 5 gives 60 and d 2.5 gives 80. Lerp clamps t
                        // at 1, so overlaps just past radio still take MinDaño.
                        Vidaenemy.vida -= Mathf.FloorToInt(Mathf.Lerp(MaxDaño, MinDaño, (distancia/radio)));
                        

                    }
                    // The first rigidbody reached ends the projectile. Destroy takes effect at
                    // frame end, so the loop still visits the remaining colliders this frame.
                    Instantiate(particulas, transform.position, Quaternion.identity);
                    Destroy(gameObject);
                }
                // Checked even when rb2 is null; distancia was measured to this collider above.
                if (VidaBoss != null)
                {
                    VidaBoss.vida1 -= Mathf.FloorToInt(Mathf.Lerp(MaxDaño, MinDaño, (distancia / radio)));
                    Instantiate(particulas, transform.position, Quaternion.identity);
                    Destroy(gameObject);
                }
            }
        }
        
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, radio);
        Gizmos.DrawWireSphere(transform.position, radioSeguimiento);
    }
    private void OnTriggerEnter(Collider other)
    {
        // Contact only sets the flag, plays the impact sound and shows particles; the blast check
        // in Update deals the damage.
        if (other.gameObject.tag == "enemy"|| other.gameObject.tag == "vaquero" || other.gameObject.tag == "Boss")
        {
            sfx_control.SFXSource.PlayOneShot(sfx_control.yogurt_impacto);
            collisionEnemy = true;
            Instantiate(particulas, transform.position, Quaternion.identity);
        }
      
        // HzrdAsteroid also triggers the blast, but only VidaEnemy and VidaBoss components take
        // its damage.
        if (other.gameObject.tag == "HzrdAsteroid")
        {
            sfx_control.SFXSource.PlayOneShot(sfx_control.yogurt_impacto);
            collisionEnemy = true;
            Instantiate(particulas, transform.position, Quaternion.identity);
        }

    }
}
