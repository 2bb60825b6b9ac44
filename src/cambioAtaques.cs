/*
 * Drives the boss's attack rotation. Every 5 s Update draws a random attack number and arms one of
 * five behaviours: summoning minions, a sneeze of debris, a teleporting emperor that fires one
 * projectile, a shooting burst handled by disparoBoss, or a charge. Each frame it then runs all
 * four local routines, and each one acts only while its own flag, timer or selection says so.
 * Below half health the draw widens to include the charge and a fourth summon variant, and the
 * first crossing forces one charge. The routines share the AudioSource and the sfx_control clips
 * found in Start.
 */
using UnityEngine;

public class cambioAtaques : MonoBehaviour
{
    public ParticleSystem portal;

    private static GameObject sfx_obj;
    public SFXControl sfx_control;
    private AudioSource audioSource;


    public ParticleSystem efectoDisparo;
    public ParticleSystem efectoDisparo2;

    /// <summary>
    /// Seconds since the last attack draw, reset to 0 after each draw, so a new attack is drawn
    /// every 5 s.
    /// </summary>
    float timer;
   /// <summary>
   /// Attack number drawn: 0 summon, 1 sneeze, 2 emperor, 3 gaze burst, 4 charge; 4 can only be
   /// drawn below half health.
   /// </summary>
   public int a;

    [Space]
    [Header("Ataque Emperador")]
    public GameObject emperador;
    public GameObject Balapodrida;
    bool atacar;
    /// <summary>
    /// Height above the player at which the emperor is placed.
    /// </summary>
    public float distancia;
    float timerEmperador;
    /// <summary>
    /// Emperor scale captured in Awake, before Emperador first collapses it to zero, so the grow-in
    /// step has a size to return to.
    /// </summary>
    Vector3 guardarEscalaEmperador;

    [Space]
    [Header("Estornudo")]
    public GameObject humoCaliente;
    public GameObject basura;
    public static bool estornudo;
    float timerEstornudo;

    [Space]
    [Header("Ataque Invocacion")]
    public GameObject ordeñador;
    public GameObject carnicero;
    public GameObject vaquero;
    /// <summary>
    /// Sideways offset for summons; its sign flips after every wave so that successive waves
    /// alternate sides of the boss.
    /// </summary>
    public float distanciaInvocacion;
    /// <summary>
    /// Waves spawned by the current summon attack; reset on each draw of attack 0 and compared with
    /// the cap of the chosen variant.
    /// </summary>
    int guardarCantidad;
    public int cantmax;
    public int cantmax1;
    public int cantmax2;
    public int cantmax3;
    /// <summary>
    /// Summon variant, kept after other attacks are drawn; Invocar tests it every frame but spawns
    /// nothing once guardarCantidad reaches the cap. With both at 0 at start, up to cantmax
    /// ordeñador waves spawn before the first draw.
    /// </summary>
    public int seleccion;

    [Space]
    [Header("Ataque Embestida")]
    int primeraEmbestida = 0;
    bool embestir;
    /// <summary>
    /// Current length of the charge warning line along negative z.
    /// </summary>
    float aumentarLinea;
    public float distanciaEmbestida;
    float timerEmbestida;
    Rigidbody rb;
    LineRenderer lineRenderer;
    Movimiento movimiento;
    public float fuerzaEmbestida;
    /// <summary>
    /// Charge side 0 to 3; 10 matches no case and marks that no charge is in progress.
    /// </summary>
    int seleccionLadoEmbestida;


    private void Awake()
    {
        guardarEscalaEmperador = emperador.transform.localScale;
    }

    void Start()
    {
        audioSource     = GetComponent<AudioSource>();
		// Precondition: the scene must hold an object named sfx_object with an SFXControl, or the
		// GetComponent call throws.
		sfx_obj         = GameObject.Find("sfx_object");
        sfx_control    = sfx_obj.GetComponent<SFXControl>();
        
        timer = 0;
        estornudo = false;
        embestir = false;
        // Starting above 4 s puts Embestida in its idle branch, which keeps the camera running,
        // Movimiento enabled and the line hidden until a charge is armed.
        timerEmbestida = 15;
        rb = GetComponent<Rigidbody>();
        lineRenderer = GetComponent<LineRenderer>();
        movimiento = GetComponent<Movimiento>();
        seleccionLadoEmbestida = 10;
    }
    void Update()
    {
        // All attack logic halts once StaticVariables.nivelterminado is 1.
        if (StaticVariables.nivelterminado != 1)
        {
            timer += Time.deltaTime;
            // On the first frame with health under half, a charge is forced and any sneeze or gaze
            // burst in progress is cancelled.
            if (VidaBoss.vida < VidaBoss.vidamax * 0.5f && primeraEmbestida < 1)
            {
                embestir = true;
                estornudo = false;
                timerEstornudo = 0;
                disparoBoss.disparar = false;
                primeraEmbestida++;
            }
            if (timer > 5)
            {
                // The int overload excludes the top value, giving 0 to 3 above half health and 0
                // to 4 below. At exactly half both tests fail, so a keeps its previous value and
                // that attack is armed again.
                if (VidaBoss.vida > VidaBoss.vidamax * 0.5f)
                {
                    a = Random.Range(0, 4);
                }
                if (VidaBoss.vida < VidaBoss.vidamax * 0.5f)
                {
                    a = Random.Range(0, 5);
                }
                switch (a)
                {
                    case 0:
                        // Variants 0 to 2 above half health and 0 to 3 below; resetting
                        // guardarCantidad lets the new variant spawn up to its cap.
                        if (VidaBoss.vida > VidaBoss.vidamax * 0.5f)
                        {
                            seleccion = Random.Range(0, 3);
                        }
                        else if (VidaBoss.vida < VidaBoss.vidamax * 0.5f)
                        {
                            seleccion = Random.Range(0, 4);
                        }
                        guardarCantidad = 0;
                        Debug.Log("invocar");
                        break;
                    case 1:
                        estornudo = true;
                        Debug.Log("estornudo");
                        break;
                    case 2:
                        // The emperor attack is skipped while a balaPodrida-tagged object still
                        // exists; with atacar false, Emperador keeps the emperor hidden.
                        if (GameObject.FindGameObjectWithTag("balaPodrida") != null)
                        {
                            atacar = false;
                            timerEmperador = 0;
                        }
                        else
                        {
                            atacar = true;
                        }
                        Debug.Log("leche podrida");
                        break;
                    case 3:
                        // Firing itself happens in disparoBoss, which reads its static disparar
                        // flag; here only the flag is set and the effects are started.
                        disparoBoss.disparar= true;
                        efectoDisparo.Play();
                        efectoDisparo2.Play();
                        Debug.Log("mirada lactea");
                        break;
                    case 4:
                        embestir = true;
                        Debug.Log("embestida");
                        break;
                }
                timer = 0;
            }
            // All four routines run every frame whatever was drawn, so attacks drawn earlier keep
            // playing out alongside new ones.
            Invocar(seleccion);
            Emperador();
            Estornudo();
            Embestida();
        }
    }

   /// <summary>
   /// Spawns at most one wave per frame until guardarCantidad reaches the cap of the chosen
   /// variant. For example, a cap of 3 gives three waves over three frames at offsets +d, -d, +d.
   /// Variants 0 to 2 act the same at both health levels, variant 3 with vaquero exists only below
   /// half, and at exactly half neither block runs.
   /// </summary>
   void Invocar(int seleccion)
    {
        if (VidaBoss.vida > VidaBoss.vidamax * 0.5f)
        {
            switch (seleccion)
            {
                case 0:
                    if (guardarCantidad < cantmax)
                    {
                        Instantiate(ordeñador, new Vector3(transform.position.x + distanciaInvocacion,transform.position.y, transform.position.z), transform.rotation);
                        audioSource.PlayOneShot(sfx_control.emperador_invocar);
                        distanciaInvocacion *= -1;
                        guardarCantidad++;
                    }
                    break;
                case 1:
                    if (guardarCantidad < cantmax1)
                    {
                        Instantiate(carnicero, new Vector3(transform.position.x + distanciaInvocacion, transform.position.y, transform.position.z), transform.rotation);
                        audioSource.PlayOneShot(sfx_control.emperador_invocar);
                        distanciaInvocacion *= -1;
                        guardarCantidad++;
                    }
                    break;
                case 2:
                    if (guardarCantidad < cantmax2)
                    {
                        Instantiate(ordeñador, new Vector3(transform.position.x + distanciaInvocacion, transform.position.y, transform.position.z), transform.rotation);
                        // Both prefabs of a wave share one position, because the side flips only
                        // after the whole wave.
                        Instantiate(carnicero, new Vector3(transform.position.x + distanciaInvocacion, transform.position.y, transform.position.z), transform.rotation);
                        audioSource.PlayOneShot(sfx_control.emperador_invocar);
                        distanciaInvocacion *= -1;
                        guardarCantidad++;
                    }
                    break;
            }
        }
        if (VidaBoss.vida < VidaBoss.vidamax * 0.5f)
        {
            switch (seleccion)
            {
                case 0:
                    if (guardarCantidad < cantmax)
                    {
                        Instantiate(ordeñador, new Vector3(transform.position.x + distanciaInvocacion, transform.position.y, transform.position.z), transform.rotation);
                        audioSource.PlayOneShot(sfx_control.emperador_invocar);
                        distanciaInvocacion *= -1;
                        guardarCantidad++;
                    }
                    break;
                case 1:
                    if (guardarCantidad < cantmax1)
                    {
                        Instantiate(carnicero, new Vector3(transform.position.x + distanciaInvocacion, transform.position.y, transform.position.z), transform.rotation);
                        audioSource.PlayOneShot(sfx_control.emperador_invocar);
                        distanciaInvocacion *= -1;
                        guardarCantidad++;
                    }
                    break;
                case 2:
                    if (guardarCantidad < cantmax2)
                    {
                        Instantiate(ordeñador, new Vector3(transform.position.x + distanciaInvocacion, transform.position.y, transform.position.z), transform.rotation);
                        Instantiate(carnicero, new Vector3(transform.position.x + distanciaInvocacion, transform.position.y, transform.position.z), transform.rotation);
                        audioSource.PlayOneShot(sfx_control.emperador_invocar);
                        distanciaInvocacion *= -1;
                        guardarCantidad++;
                    }
                    break;
                case 3:
                    if (guardarCantidad < cantmax3)
                    {
                        Instantiate(ordeñador, new Vector3(transform.position.x + distanciaInvocacion, transform.position.y, transform.position.z), transform.rotation);
                        Instantiate(carnicero, new Vector3(transform.position.x + distanciaInvocacion, transform.position.y, transform.position.z), transform.rotation);
                        Instantiate(vaquero, new Vector3(transform.position.x + distanciaInvocacion, transform.position.y, transform.position.z), transform.rotation);
                        audioSource.PlayOneShot(sfx_control.emperador_invocar);
                        distanciaInvocacion *= -1;
                        guardarCantidad++;
                    }
                    break;
            }
        }

    }

    /// <summary>
    /// While estornudo holds, the timer runs. Smoke spawns on every frame between 0.2 and 0.5 s,
    /// and the sneeze sound plays on frames between 0.2 and 0.3 s. After 6 s the debris burst is
    /// scattered and the sneeze ends.
    /// </summary>
    void Estornudo()
    {
        if (estornudo)
        {
            timerEstornudo += Time.deltaTime;
        }

        if (timerEstornudo > 0.2 && timerEstornudo < 0.5)
        {
            Instantiate(humoCaliente, transform.position, Quaternion.identity);
        }
        if (timerEstornudo > 0.2 && timerEstornudo < 0.3)
        {
            audioSource.PlayOneShot(sfx_control.emperador_achu);
        }

        if (timerEstornudo > 6)
        {
            int cantidad;
            // Debris count is 8 to 11 above half health and 12 to 18 otherwise, since the int
            // overload excludes the top value.
            if (VidaBoss.vida > VidaBoss.vidamax * 0.5f)
            {
                cantidad = Random.Range(8, 12);
            }
            else
            {
                cantidad = Random.Range(12, 19);
            }
            for (int i = 0; i < cantidad; i++)
            {
                // Each piece lands -20 to 30 units off in x and y and 25 to 44 units ahead in z.
                int rangox = Random.Range(-20, 31);
                int rangoy = Random.Range(-20, 31);
                int rangoz = Random.Range(25, 45);
                Instantiate(basura, new Vector3(transform.position.x + rangox, transform.position.y + rangoy, transform.position.z + rangoz), Quaternion.identity);
            }
            timerEstornudo = 0;
            estornudo = false;
        }
    }

    /// <summary>
    /// Runs a 7 s sequence while atacar holds. The emperor is kept above the player by distancia
    /// and 5 units ahead in z, the portal plays, and the emperor grows back from 1.5 to 3 s. It
    /// fires one Balapodrida at 3 s, shrinks from 4.5 to 6 s, and the sequence ends after 7 s.
    /// Whenever atacar is false, the emperor is collapsed to zero scale on the boss and the portal
    /// is stopped each frame.
    /// </summary>
    void Emperador()
    {
        if (atacar)
        {
            timerEmperador += Time.deltaTime;

            if(timerEmperador > 0.2 && timerEmperador < 0.5)
            {
                portal.Play();
            }    

            emperador.transform.position = new Vector3(Movement.posicion.x, Movement.posicion.y+ distancia, Movement.posicion.z + 5);

            // The teleport sound plays on frames within the first 0.1 s.
            if(timerEmperador < 0.1)
            {
                audioSource.PlayOneShot(sfx_control.emperador_teleport);
            }

            if (timerEmperador > 1.5 && timerEmperador < 3)
            {
                emperador.transform.localScale = Vector3.Lerp(emperador.transform.localScale, guardarEscalaEmperador, 5 * Time.deltaTime);
            }

            // One shot, on the frame in which the timer passes 3 s, whatever the frame rate.
            if (timerEmperador > 3 && timerEmperador - Time.deltaTime <= 3)
            {
                audioSource.PlayOneShot(sfx_control.emperador_leche_podrida_disparo);
                Instantiate(Balapodrida, emperador.transform.position, Quaternion.identity);
            }
            if (timerEmperador > 3 && timerEmperador < 3.5)
            {
                portal.Play();
            }

            if (timerEmperador > 4.5 && timerEmperador < 6)
            {
                emperador.transform.localScale = Vector3.Lerp(emperador.transform.localScale, Vector3.zero, 5 * Time.deltaTime);
            }

            if (timerEmperador > 7)
            {
                atacar = false;
                timerEmperador = 0;
            }
        }
       if(!atacar)
        {
            emperador.transform.localScale = Vector3.zero;
            emperador.transform.position = transform.position;
            portal.Stop();
        }
    }

    /// <summary>
    /// Arming a charge picks a random side and resets its timers. The boss is then pulled toward a
    /// point 10 units off the camera (+x, -x, +y or -y) while the camera is held. From 0.1 to 1 s
    /// it is pinned distanciaEmbestida ahead of the player with Movimiento off and velocity
    /// cleared. From 1 to 2 s a warning line grows along negative z, and from 2 to 4 s an impulse
    /// is added toward negative z.
    /// </summary>
    void Embestida()
    {
        if(embestir)
        {
            seleccionLadoEmbestida = Random.Range(0, 4);
            timerEmbestida = 0;
            aumentarLinea = 0;
            embestir = false;
        }
        switch (seleccionLadoEmbestida)
        {
            case 0:
                Vector3 posicion = new Vector3(camara.Camara.transform.position.x+10, camara.Camara.transform.position.y, transform.position.z);
                Vector3 movimiento = Vector3.Lerp(transform.position, posicion, 10 * Time.deltaTime);
                transform.position = movimiento;
                camara.detenerCamara = true;
                break;

            case 1:
                Vector3 posicion1 = new Vector3(camara.Camara.transform.position.x-10, camara.Camara.transform.position.y, transform.position.z);
                Vector3 movimiento1 = Vector3.Lerp(transform.position, posicion1, 10 * Time.deltaTime);
                transform.position = movimiento1;
                camara.detenerCamara = true;
                break;

            case 2:
                Vector3 posicion2 = new Vector3(camara.Camara.transform.position.x, camara.Camara.transform.position.y+10, transform.position.z);
                Vector3 movimiento2 = Vector3.Lerp(transform.position, posicion2, 10 * Time.deltaTime);
                transform.position = movimiento2;
                camara.detenerCamara = true;
                break;

            case 3:
                Vector3 posicion3 = new Vector3(camara.Camara.transform.position.x, camara.Camara.transform.position.y - 10, transform.position.z);
                Vector3 movimiento3 = Vector3.Lerp(transform.position, posicion3, 10 * Time.deltaTime);
                transform.position = movimiento3;
                camara.detenerCamara = true;
                break;
        }

        timerEmbestida += Time.deltaTime;

        if (timerEmbestida > 0.1 && timerEmbestida <1)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, Movement.posicion.z + distanciaEmbestida);
            this.movimiento.enabled = false;
            rb.velocity = Vector3.zero;
        }
        if (timerEmbestida > 1 && timerEmbestida < 2)
        {
            // Growth is 3 units per frame, so the final length depends on frame rate: at 60 fps it
            // reaches about 180 units by 2 s.
            aumentarLinea += 3;
            transform.position = new Vector3(transform.position.x, transform.position.y, Movement.posicion.z + distanciaEmbestida);
            lineRenderer.widthMultiplier = 10;
            lineRenderer.SetPosition(0, transform.position);
            lineRenderer.SetPosition(1, new Vector3(transform.position.x, transform.position.y, transform.position.z - aumentarLinea));
        }

        if (timerEmbestida > 1.1 && timerEmbestida < 1.2)
        {
            audioSource.PlayOneShot(sfx_control.emperador_ole);
        }

        if (timerEmbestida > 2 && timerEmbestida < 4)
        {
            // ForceMode.Impulse is added on every frame of the window, so the velocity keeps
            // building for the full 2 s.
            rb.AddForce(Vector3.back * fuerzaEmbestida, ForceMode.Impulse);
            lineRenderer.SetPosition(0, transform.position);
        }
        // This branch repeats every idle frame because the timer keeps rising, restoring the
        // camera, Movimiento and line, and parking the side at 10.
        if (timerEmbestida > 4)
        {
            camara.detenerCamara = false;
            this.movimiento.enabled = true;
            lineRenderer.widthMultiplier = 0;
            seleccionLadoEmbestida = 10;
        }
    }
}
