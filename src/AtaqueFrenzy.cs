/*
 * Runs a timed spin-and-fire boss attack that only progresses while the boss is below half health.
 * While it is in that state, each frame hides the gaze object, switches off Movimiento and
 * cambioAtaques, and drifts the boss toward a fixed centre point, with a spin from 2 to 10 s. From
 * 5 to 30 s it spawns one of four frenzy prefabs at each cadence tick. After 33 s it re-enables
 * those components and disables itself. The timer only advances under half health, so every phase
 * window in Update measures time spent in that state.
 */
using UnityEngine;

public class AtaqueFrenzy : MonoBehaviour
{
    public Vector2 posCentro;
    public float velocidadDesplasamiento;

    public Movimiento movimiento;
    public GameObject mirada;

    /// <summary>
    /// Seconds accumulated in MovimientoFrenzy while health is below half; every phase window in
    /// Update is measured against it.
    /// </summary>
    float timer=0;
    float velRot;
    public float velRotMax;

    public GameObject frenzy;
    public GameObject frenzy2;
    public GameObject frenzy3;
    public GameObject frenzy4;
    public Transform naveBoss;

    /// <summary>
    /// Which prefab fires next: 1 selects frenzy, and 2 to 4 select frenzy2 to frenzy4.
    /// </summary>
    int siguienteFrenzy;
    public float distancia;

    //Disparo
    float tiempoDisparo;
    public float cadenciaDisparo;
    public Transform rotacion;

    // Start is called before the first frame update
    void Start()
    {
        siguienteFrenzy = 1;
    }

    // Update is called once per frame
    void Update()
    {
        MovimientoFrenzy();
        // Shots fire only between 5 and 30 s and at most once per cadenciaDisparo seconds, because
        // tiempoDisparo holds an absolute Time.time deadline; each spawn sits 55 units toward
        // negative x from naveBoss.
        if (timer > 5 && timer < 30 && Time.time > tiempoDisparo)
        {
            switch (siguienteFrenzy)
            {
                case 1:
                    Instantiate(frenzy, new Vector3(naveBoss.position.x - 55, naveBoss.position.y, naveBoss.position.z), Quaternion.identity);
                    break;
                case 2:
                    Instantiate(frenzy2, new Vector3(naveBoss.position.x - 55, naveBoss.position.y, naveBoss.position.z), Quaternion.identity);
                    break;

                case 3:
                    Instantiate(frenzy3, new Vector3(naveBoss.position.x - 55, naveBoss.position.y, naveBoss.position.z), Quaternion.identity);
                    break;
                case 4:
                    Instantiate(frenzy4, new Vector3(naveBoss.position.x - 55, naveBoss.position.y, naveBoss.position.z), Quaternion.identity);
                    break;
            }
            // The int overload excludes 5, so after the first shot siguienteFrenzy is 2 to 4; frenzy
            // is used only for the opening shot.
            siguienteFrenzy = Random.Range(2, 5);
            tiempoDisparo = Time.time + cadenciaDisparo;
        }

        // From 10 s the rotation eases toward rotacion at a rate of 10 per second; the two windows
        // overlap between 12 and 14 s, when the easing runs twice in a frame.
        if (timer > 10 && timer < 14)
        {
            distancia = 0;
            transform.rotation = Quaternion.Slerp(transform.rotation, rotacion.rotation, Time.deltaTime * 10);
        }
        if (timer > 12)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, rotacion.rotation, Time.deltaTime * 10);
        }
        // Past 33 s regular movement and attack switching are handed back; timer keeps its value.
        if (timer > 33)
        {
            mirada.SetActive(true);
            GetComponent<Movimiento>().enabled = true;
            GetComponent<cambioAtaques>().enabled = true;
            GetComponent<AtaqueFrenzy>().enabled = false;
        }
    }
    void MovimientoFrenzy()
    {
        if (VidaBoss.vida < VidaBoss.vidamax * 0.5)
        {
            mirada.SetActive(false);
            GetComponent<Movimiento>().enabled = false;
            GetComponent<cambioAtaques>().enabled = false;
            timer += Time.deltaTime;
            // The target keeps posCentro in x and y but follows the player's z plus
            // movimiento.distancia, and Lerp closes velocidadDesplasamiento * deltaTime of the
            // remaining gap each frame.
            Vector3 posicion = new Vector3(posCentro.x,posCentro.y, Movement.posicion.z + movimiento.distancia);
            Vector3 nuevaPosicion = Vector3.Lerp(transform.position, posicion, velocidadDesplasamiento * Time.deltaTime);
            transform.position = nuevaPosicion;
        }

        // velRot rises by one per frame, not per second, until it reaches velRotMax, so how fast
        // the spin speeds up depends on frame rate.
        if (timer > 2 && timer < 10)
        {
            transform.Rotate(0, 0, velRot * Time.deltaTime);
            if (velRot < velRotMax)
            {
                velRot++;
            }
        }
    }
}
