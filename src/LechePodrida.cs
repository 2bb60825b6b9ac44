/*
 * A homing projectile that stays at the player's depth and moves toward the player only while they
 * are within radio. On trigger contact with the player it plays the impact sound, spawns particles
 * and destroys itself. At Start, if more than one object carries the balaPodrida tag, the new one
 * removes itself, so only one stays active.
 */
using UnityEngine;

public class LechePodrida : MonoBehaviour
{
    public ParticleSystem particulas;
    public float velocidad,rotacionspeed, radio;
    private static GameObject sfx_obj;
    public SFXControl sfx_control;
    GameObject[] cantbalapodrida;

    private void Start()
    {
        sfx_obj=GameObject.Find("sfx_object");
        sfx_control = sfx_obj.GetComponent<SFXControl>();
        cantbalapodrida = GameObject.FindGameObjectsWithTag("balaPodrida");
        // The count includes this object when it carries the tag, so a count above one means
        // another one already exists.
        if(cantbalapodrida.Length>1)
        {
            Destroy(gameObject);
        }
    }
    void Update()
    {
        transform.position=new Vector3(transform.position.x, transform.position.y, Movement.posicion.z);
        // Outside the sphere the projectile stays still; inside it, it turns gradually and then
        // moves forward, so its path curves toward the player.
        foreach(var target in Physics.OverlapSphere(transform.position, radio))
        {
            if(target.GetComponent<Collider>().tag=="Player")
            {
                Quaternion rotacionx = Quaternion.LookRotation(target.transform.position- transform.position);
                transform.rotation = Quaternion.Slerp(transform.rotation, rotacionx, rotacionspeed*Time.deltaTime);
                transform.Translate(Vector3.forward*velocidad*Time.deltaTime);
            }
        }
        Destroy(gameObject, 10f);
    }

    /// <summary>
    /// Draws the detection radius in the editor.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color=Color.red;
        Gizmos.DrawWireSphere(transform.position,radio);
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag=="Player")
        {
            sfx_control.SFXSource.PlayOneShot(sfx_control.emperador_leche_podrida_impacto);
            Instantiate(particulas, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
