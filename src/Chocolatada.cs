/*
 * Moves a chocolate bullet along z; on entering an enemy, vaquero or HzrdAsteroid trigger it plays
 * the chocolate impact sound and spawns particles.
 */
using UnityEngine;

public class Chocolatada : MonoBehaviour
{
    Rigidbody rb;

    /// <summary>
    /// Static, so shared by every chocolate bullet; this class does not read it.
    /// </summary>
    public static int daño = 20;
    public ParticleSystem particulas;

    public float velocidad;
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
        rb.velocity = new Vector3(0, 0, velocidad);
        Destroy(gameObject, 5.0f);
    }

    private void OnTriggerEnter(Collider other)
    {
        // Unlike the milk bullet it is not destroyed on a hit, so it keeps going through targets
        // until the delayed Destroy requested in Update removes it.
        if (other.gameObject.tag == "enemy" || other.gameObject.tag == "vaquero")
        {
            sfx_control.SFXSource.PlayOneShot(sfx_control.chocolatada_impacto);
            Instantiate(particulas, transform.position, Quaternion.identity);
        }
        if (other.gameObject.tag == "HzrdAsteroid")
        {
            sfx_control.SFXSource.PlayOneShot(sfx_control.chocolatada_impacto);
            Instantiate(particulas, transform.position, Quaternion.identity);
        }
    }
}
