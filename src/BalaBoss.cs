/*
 * Moves a boss bullet along its local negative z at velocidad units per second and requests its
 * destruction 5 s out from Update. It is removed early on touching a Player-tagged object, through
 * either a physical collision or a trigger, and spawns particulas at the point of contact.
 */
using UnityEngine;

public class BalaBoss : MonoBehaviour
{
    public ParticleSystem particulas;
    public float velocidad;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        transform.Translate(Vector3.forward * -velocidad * Time.deltaTime);
        Destroy(gameObject,5);

    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            Instantiate(particulas,transform.position, Quaternion.identity);
            
            Destroy(this.gameObject);

        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Instantiate(particulas,transform.position, Quaternion.identity);

            Destroy(gameObject);

        }
    }
}
