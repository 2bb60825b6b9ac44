/*
 * Moves a projectile along world +Z at a fixed speed each physics step while widening it. It
 * spawns particles on entering an enemy, vaquero or Boss trigger. Enemy health scripts subtract
 * its static daño.
 */
using UnityEngine;

public class Mantequilla : MonoBehaviour{

    Rigidbody rb;
    public float velocidad;
    private float aumento;
    public float velocidadAumento;
    public float tiempoDestruccion;
	public ParticleSystem particulas;
	public static int daño=1;
	// Start is called before the first frame update
	void Start(){
        rb = GetComponent<Rigidbody>();
	}
	private void FixedUpdate() {
		rb.velocity = new Vector3(0, 0, velocidad);
        // aumento starts at 0 and grows by velocidadAumento per physics step. With 0.1 the X and Y
        // scale run 0.1, 0.2, 0.3, and Z keeps its prefab value.
        aumento += velocidadAumento;
        transform.localScale = new Vector3(aumento, aumento, transform.localScale.z);
        Destroy(gameObject, tiempoDestruccion);
	}
    private void OnTriggerEnter(Collider other){
        if (other.gameObject.tag == "enemy" || other.gameObject.tag == "vaquero" || other.gameObject.tag == "Boss"){
            Instantiate(particulas, transform.position, Quaternion.identity);
        }
        
        }
}
