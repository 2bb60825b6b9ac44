/*
 * Moves an enemy bullet along its own forward axis. When it hits the player it plays the impact
 * sound, spawns particles, takes 20 from PlayerHUD.vida and destroys itself.
 */
using UnityEngine;

public class BalaEnemy : MonoBehaviour
{
    public ParticleSystem particulas;
    public float velocidad;
    private static GameObject sfx_obj;
    public SFXControl sfx_control;
    void Start()
    {
        sfx_obj=GameObject.Find("sfx_object");
        sfx_control = sfx_obj.GetComponent<SFXControl>();
    }

    void Update()
    {
        transform.Translate(Vector3.forward*velocidad*Time.deltaTime);
        // Schedules removal 5 seconds later, so a bullet that misses still disappears.
        Destroy(gameObject, 5f);
    }

    private void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag=="Player")
        {
            sfx_control.SFXSource.PlayOneShot(sfx_control.ordeñador_disparo_impacto);
            Instantiate(particulas, transform.position, Quaternion.identity);
            PlayerHUD.vida-= 20;
            Destroy(gameObject);
        }
    }
}
