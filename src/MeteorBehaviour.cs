/*
 * A meteor with 100 life loses life to tagged bullets and, once Update sees life at zero or below,
 * is destroyed with particles. Touching the player instead costs the player 20 vida and destroys
 * the meteor at once with a sound.
 */
using UnityEngine;

public class MeteorBehaviour : MonoBehaviour
{
    public int life = 100;
    public ParticleSystem particulas;
    static GameObject sfx_obj;
    public SFXControl sfx_control;

    void Start()
    {
        sfx_obj = GameObject.Find("sfx_object");
        sfx_control = sfx_obj.GetComponent<SFXControl>();
    }

    void Update()
    {
        if (life <= 0)
        {
            Instantiate(particulas, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "balaQueso")
        {
            // balaQueso counts through collisions, while balaYogurt (100, one hit at full life)
            // and balaChocolate (10) count through triggers.
            life -= 20;
        }
        if (collision.gameObject.tag == "Player")
        {
            PlayerHUD.vida-=20;
            DestroyMeteor();
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "balaYogurt")
        {
            life -= 100;
        }
        if (other.gameObject.tag == "balaChocolate")
        {
            life -=10;
        }
        
    }

    void DestroyMeteor(){

        sfx_control.SFXSource.PlayOneShot(sfx_control.asteroide_destruido);
        Instantiate(particulas, transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }
}
