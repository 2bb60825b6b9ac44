/*
 * Launches a bouncing projectile with a random sideways and vertical velocity plus speed on z. It
 * reflects off whatever it hits and shows impact particles on tagged targets, and it is destroyed
 * 7 seconds after its first frame.
 */
using UnityEngine;

public class BalaRebote : MonoBehaviour
{
    Rigidbody rb;
    Vector3 lastVelocity;

    private int x;
    private int y;
    public float speed;

    private bool collisionObjetc;

    public ParticleSystem particulas;
    private static GameObject sfx_obj;
    public SFXControl sfx_control;

    // Start is called before the first frame update
    void Start()
    {
        sfx_obj = GameObject.Find("sfx_object");
        sfx_control = sfx_obj.GetComponent<SFXControl>();
        rb = GetComponent<Rigidbody>();
        // Integer Random.Range excludes the top value, so each axis gets -30 to 29.
        x = Random.Range(-30, 30);
        y = Random.Range(-30, 30);

        rb.velocity = new Vector3(x, y, speed);
    }

    // Update is called once per frame
    void Update()
    {
        // Stored every frame because physics has already changed rb.velocity by the time
        // OnCollisionEnter runs, and the bounce needs the velocity from before the hit.
        lastVelocity = rb.velocity;

        Destroy(gameObject, 7.0f);
    }

    void OnCollisionEnter(Collision other)
    {
        float speed = lastVelocity.magnitude;
        // Mirrors the incoming direction across the first contact's normal.
        Vector3 direction = Vector3.Reflect(lastVelocity.normalized, other.contacts[0].normal);

        // A bounce never leaves slower than 100, so a hit at 40 leaves at 100 and a hit at 150
        // keeps 150. Here speed is the local magnitude, not the field.
        rb.velocity = direction * Mathf.Max(speed, 100);

        if (other.gameObject.tag == "enemy")
        {
            Instantiate(particulas, transform.position, Quaternion.identity);

        }

        if (other.gameObject.tag == "vaquero")
        {
            Instantiate(particulas, transform.position, Quaternion.identity);

        }
        if (other.gameObject.tag == "Boss")
        {
            Instantiate(particulas, transform.position, Quaternion.identity);

        }
        if (other.gameObject.tag == "HzrdAsteroid")
        {
            Instantiate(particulas, transform.position, Quaternion.identity);

        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "enemy" || other.gameObject.tag == "vaquero" || other.gameObject.tag == "Boss")
        {
            sfx_control.SFXSource.PlayOneShot(sfx_control.queso_impacto);
            Instantiate(particulas, transform.position, Quaternion.identity);
        }
        if (other.gameObject.tag == "HzrdAsteroid")
        {
            sfx_control.SFXSource.PlayOneShot(sfx_control.queso_impacto);
            // An asteroid hit plays the impact clip twice at once.
            sfx_control.SFXSource.PlayOneShot(sfx_control.queso_impacto);
            Instantiate(particulas, transform.position, Quaternion.identity);
        }
    }
}
