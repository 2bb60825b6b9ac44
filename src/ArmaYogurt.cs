using UnityEngine;

public class ArmaYogurt : MonoBehaviour
{
    public GameObject spawnPoint;
    public GameObject balaYogurt;
    private float tiempoDisparo;
    public float CadenciaDisparo;
    public static int municion;
    public int cambio;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButton(0) && Time.time > tiempoDisparo && municion > 0)
        {
            // Spawns on the side set by cambio, 5 units ahead on z.
            Instantiate(balaYogurt, new Vector3(spawnPoint.transform.position.x + cambio, spawnPoint.transform.position.y, spawnPoint.transform.position.z + 5), Quaternion.identity);
            tiempoDisparo = Time.time + CadenciaDisparo;
            municion--;
            cambio *= -1;
        }
        if(municion <= 0 && !IsInvoking("Espera"))
        {
            // Called every frame while empty, but only one delayed Espera is pending at a time, so
            // none is left over to fire after it disables this component.
            Invoke("Espera", 2f);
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


}
