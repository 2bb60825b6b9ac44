/*
 * Fires pairs of cheese pieces while the left button is held, and after more than 5 seconds
 * enabled hands control back to ArmaLeche.
 */
using UnityEngine;

public class ArmaQueso : MonoBehaviour
{
    public GameObject queso;
    public GameObject puntodisparo;
    public float tiempoDisparoLeche;
    public float cadenciaDisparoLeche;
    float timer;

    void Start()
    {
        
    }

    void Update()
    {
        // Counts time while enabled and resets at the switch back to milk, so each enable lasts 5
        // seconds.
        timer += Time.deltaTime;

        if (Input.GetMouseButton(0))
        {
            // Shots need Time.time past tiempoDisparoLeche, which then moves ahead by
            // cadenciaDisparoLeche.
            if (Time.time > tiempoDisparoLeche)
            {
                // Two pieces, 2 units either side on x and 5 ahead on z.
                Instantiate(queso, new Vector3(puntodisparo.transform.position.x + 2, puntodisparo.transform.position.y, puntodisparo.transform.position.z + 5), Quaternion.identity);
                Instantiate(queso, new Vector3(puntodisparo.transform.position.x - 2, puntodisparo.transform.position.y, puntodisparo.transform.position.z + 5), Quaternion.identity);

                tiempoDisparoLeche = Time.time + cadenciaDisparoLeche;
            }
        }
        
        if(timer > 5f)
        {
            timer = 0;
            // Enables ArmaLeche and disables itself and the chocolate and yogurt components, all
            // of which must be on this GameObject.
            GetComponent<ArmaChocolatada>().enabled = false;
            GetComponent<ArmaLeche>().enabled = true;
            GetComponent<ArmaYogurt>().enabled = false;
            GetComponent<ArmaQueso>().enabled = false;
        }
        
    }


}
