using UnityEngine;

public class ArmaMantequilla : MonoBehaviour
{
    public GameObject mantequilla;
    public GameObject PuntoDeDisparo;
    public static float municion;
    public float mostrarmun;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Runs on the physics step, so butter is spent at the fixed rate rather than the frame rate.
    /// </summary>
    void FixedUpdate()
    {
        mostrarmun = municion;
        if (Input.GetMouseButton(0) && municion > 0)
        {
            municion--;
            Instantiate(mantequilla, PuntoDeDisparo.transform.position, Quaternion.identity);
        }
        if(municion <= 0 && !IsInvoking("Espera"))
        {
            // Queues one Espera at a time while empty, so none is left over to fire after this
            // component disables itself.
            Invoke("Espera", 1f);
        }
    }

    /// <summary>
    /// Hands control back to milk by enabling only ArmaLeche.
    /// </summary>
    void Espera()
    {
        GetComponent<ArmaChocolatada>().enabled = false;
        GetComponent<ArmaYogurt>().enabled = false;
        GetComponent<ArmaLeche>().enabled = true;
        GetComponent<ArmaQueso>().enabled = false;
        GetComponent<ArmaMantequilla>().enabled = false;
    }


}
