/*
 * Fires paired projectiles while the left mouse button is held, the cooldown has elapsed and the
 * static ammo count is positive. One second after ammo runs out, it disables itself and the other
 * weapon components and enables ArmaLeche. Collisions with objects tagged "vacaRosa" or
 * "vacaMarron" switch which weapon component is enabled and destroy the object that was hit.
 */
using UnityEngine;

public class ArmaChocolatada : MonoBehaviour
{
    

    public GameObject spawnPoint;

    public GameObject BalaChocolatada;

    public float tiempoDisparoChocolatada;
    public float cadenciaDisparoChocolatada;

    /// <summary>
    /// Static, so one ammo count is shared by every ArmaChocolatada instance; each volley costs 1,
    /// not 2.
    /// </summary>
    public static int municion;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // tiempoDisparoChocolatada is the earliest time of the next shot. For example, with a
        // cadence of 0.2, a volley at t=3.0 blocks firing until t>3.2.
        if (Input.GetMouseButton(0) && Time.time > tiempoDisparoChocolatada && municion > 0)
        {
            // Bullets spawn 2 units left and right of spawnPoint and 5 units ahead in z, in world
            // space, with identity rotation whatever spawnPoint's rotation is.
            Instantiate(BalaChocolatada, new Vector3(spawnPoint.transform.position.x + 2, spawnPoint.transform.position.y, spawnPoint.transform.position.z + 5), Quaternion.identity);
            Instantiate(BalaChocolatada, new Vector3(spawnPoint.transform.position.x - 2, spawnPoint.transform.position.y, spawnPoint.transform.position.z + 5), Quaternion.identity);
            tiempoDisparoChocolatada = Time.time + (cadenciaDisparoChocolatada);
            municion -= 1;
        }

        // Runs every frame while ammo is empty, but schedules Espera only when none is pending,
        // so none is left over to fire after the component is disabled.
        if (municion <= 0 && !IsInvoking("Espera"))
        {
            Invoke("Espera", 1);
        }



    }

    void Espera()
    {
        GetComponent<ArmaChocolatada>().enabled = false;
        GetComponent<ArmaYogurt>().enabled = false;
        GetComponent<ArmaLeche>().enabled = true;
        GetComponent<ArmaQueso>().enabled = false;
        GetComponent<ArmaMantequilla>().enabled = false;
    }

    private void OnCollisionEnter(Collision other)
    {
        // The vacaRosa branch leaves ArmaQueso and ArmaMantequilla in their current enabled state.
        if (other.gameObject.tag == "vacaRosa")
        {
            GetComponent<ArmaChocolatada>().enabled = false;
            GetComponent<ArmaYogurt>().enabled = true;
            GetComponent<ArmaLeche>().enabled = false;
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "vacaMarron")
        {
            GetComponent<ArmaChocolatada>().enabled = true;
            GetComponent<ArmaYogurt>().enabled = false;
            GetComponent<ArmaLeche>().enabled = false;
            Destroy(other.gameObject);
        }


    }
}
