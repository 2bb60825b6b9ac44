/*
 * Moves a milk bullet forward along z; on entering an enemy or vaquero trigger it plays the milk
 * impact sound, spawns particles and removes itself.
 */
using UnityEngine;

public class BalaLeche : MonoBehaviour
{
    Rigidbody rb;
    public ParticleSystem particulas;

    /// <summary>
    /// Static, so shared by every milk bullet; this class does not read it.
    /// </summary>
    public static int daño = 10;
    
    public float velocidad;

    public AudioSource audioSource;
    private static GameObject sfx_obj;
    public SFXControl sfx_control;

    // Start is called before the first frame update
    void Start()
    {
        sfx_obj = GameObject.Find("sfx_object");
        sfx_control = sfx_obj.GetComponent<SFXControl>();
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is reset every frame, so only motion along z at velocidad remains.
        rb.velocity = new Vector3(0, 0, velocidad);
        Destroy(gameObject, 5.0f);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "enemy" || other.gameObject.tag == "vaquero") 
        {
            sfx_control.SFXSource.PlayOneShot(sfx_control.leche_impacto);
            Instantiate(particulas, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
        
    }
}
