/*
 * Drives the player: a constant forward z velocity, raw-axis steering, clamping to a rectangle and
 * edge-glow images near each side. It also handles a dash on Space with a spinning shadow trail
 * and a lasso paralysis that ends after ten A/D presses. posicion and horizontal are static so
 * other code can read them. Bounds come from the inspector values unless camara.detenerCamara is
 * set, in which case they follow the camera. Triggers toggle a speed boost and record checkpoints
 * in StaticVariables.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{

    public GameObject model;

    /// <summary>
    /// Found by name in Start; without an object named "sfx_object" that has an SFXControl, Start
    /// throws.
    /// </summary>
    private static GameObject sfx_obj;
    public SFXControl sfx_control;

    private AudioSource audioSource;

    private Rigidbody rb;
    public float speed;
    public int cont;
    /// <summary>
    /// This is the forward z speed, reapplied every frame. It becomes 40 on level 1, and 100 or 45
    /// through speed boosts.
    /// </summary>
    public float anotherspeed = 20;

    private bool paralisado;

    //movimiento
    public GameObject[] efectoLimites;
    public Color transparente;
    public Color fullColor;
    public float lerpColor;
    public static Vector3 posicion;
    public float LimitXmin;
    public float LimitXmax;
    public float LimitYmin;
    public float LimitYmax;

    Transform playerPosition;

    public static float horizontal;
    /// <summary>
    /// These copies restore speed and dash force after paralysis, and the inspector bounds whenever
    /// the camera is not stopped.
    /// </summary>
    float saveSpeed;
    float saveDashforce;
    Vector2 saveLimitmin;
    Vector2 saveLimitmax;

    public bool speedboost;

    //dash
    [Space]
    [Header("dash")]
    public float dashForce;
    public float dashcooldown;
    /// <summary>
    /// This is the dash cooldown, and a dash is ready only when it is below 0. It starts at 0, so
    /// steering and dashing begin from the second frame.
    /// </summary>
    private float timer;
    public GameObject shadow;
    float shadowCD;
    public float velrot;

    public GameObject textoPush;

    void Start()
    {
        posicion = this.transform.position;
        sfx_obj = GameObject.Find("sfx_object");
        sfx_control = sfx_obj.GetComponent<SFXControl>();
        rb = GetComponent<Rigidbody>();
        audioSource = GetComponent<AudioSource>();
        playerPosition = transform.GetChild(0);

        saveDashforce = dashForce;
        saveSpeed = speed;
        saveLimitmin.x = LimitXmin;
        saveLimitmax.x = LimitXmax;
        saveLimitmin.y = LimitYmin;
        saveLimitmax.y = LimitYmax;
        
        if(StaticVariables.level == 1)
        {
            anotherspeed = 40f;
        }

    }

    // Update is called once per frame
    void Update()
    {
        posicion = this.transform.position;

        // The forward speed is written before steering, so steering keeps this z value.
        rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y, anotherspeed);

        horizontal = Input.GetAxisRaw("Horizontal");
        float vertical = Input.GetAxisRaw("Vertical");
        
        // The bounds are centred on the camera. For example, a camera at (10, 5) gives x in [-34,
        // 54] and y in [-30, 19].
        if (camara.detenerCamara)
        {
            LimitXmin = camara.Camara.transform.position.x - 44;
            LimitXmax = camara.Camara.transform.position.x + 44;
            LimitYmin = camara.Camara.transform.position.y - 35;
            LimitYmax = camara.Camara.transform.position.y + 14;
        }
        else
        {
            LimitXmin = saveLimitmin.x;
            LimitXmax = saveLimitmax.x;
            LimitYmin = saveLimitmin.y;
            LimitYmax = saveLimitmax.y;
        }

        if (!PauseManager.verificarPausa)
        {
            
            // Steering is skipped while the dash timer runs, so the dash impulse is not
            // overwritten by input velocity.
            if (timer < 0)
            {
                rb.velocity = new Vector3(horizontal * speed, vertical * speed, rb.velocity.z); //movimiento
                HorizontalLean(model.transform, horizontal, -20, 0.5f);
                VerticalLean(model.transform, vertical, 20, 0.5f);
                // The last nonzero horizontal input is kept in PlayerPrefs "h"; its sign sets the
                // dash spin direction.
                if (horizontal != 0)
                {
                    PlayerPrefs.SetFloat("h", horizontal);
                    PlayerPrefs.SetFloat("v", vertical);
                }
            }
        }

        // The indexes are 0 right, 1 left, 2 top and 3 bottom, so efectoLimites needs at least
        // four entries.
        EfectoLimite(new Vector3(LimitXmax, this.transform.position.y, this.transform.position.z), 0);
        EfectoLimite(new Vector3(LimitXmin, this.transform.position.y, this.transform.position.z), 1);
        EfectoLimite(new Vector3(this.transform.position.x, LimitYmax, this.transform.position.z), 2);
        EfectoLimite(new Vector3(this.transform.position.x, LimitYmin, this.transform.position.z), 3);

        // Clamping sets the transform directly after velocity is applied, so the player stops at
        // the edge.
        if (transform.position.x < LimitXmin)
        {
            transform.position = new Vector3(LimitXmin, transform.position.y, transform.position.z);
        }
        if (transform.position.x > LimitXmax)
        {
            transform.position = new Vector3(LimitXmax, transform.position.y, transform.position.z);
        }
        if (transform.position.y < LimitYmin)
        {
            transform.position = new Vector3(transform.position.x, LimitYmin, transform.position.z);
        }
        if (transform.position.y > LimitYmax)
        {
            transform.position = new Vector3(transform.position.x, LimitYmax, transform.position.z);
        }




        if (!PauseManager.verificarPausa)
        {
            // With diagonal input, the horizontal dash sets timer first, so the vertical check
            // fails unless dashcooldown is negative.
            if (Input.GetKeyDown(KeyCode.Space) && timer < 0 && horizontal != 0 && !paralisado) //dash    
            {
                audioSource.PlayOneShot(sfx_control.jugador_dash);
                timer = dashcooldown;

                // Assigning a Vector2 also zeroes z. The forward speed comes back at the start of
                // the next Update.
                rb.velocity = new Vector2(rb.velocity.x, 0); //deteniendo la velocidad antes del dash

                rb.AddForce(Vector3.right * dashForce * horizontal, ForceMode.Impulse);
            }
            if (Input.GetKeyDown(KeyCode.Space) && timer < 0 && vertical != 0 && !paralisado) //dash
            {
                audioSource.PlayOneShot(sfx_control.jugador_dash);
                timer = dashcooldown;

                rb.velocity = new Vector2(rb.velocity.x, 0); //deteniendo la velocidad antes del dash

                rb.AddForce(Vector3.up * dashForce * vertical, ForceMode.Impulse);
            }


        }

        if (timer > 0)
        {
            // The model spins only while the cooldown is positive, in the direction of the last
            // stored horizontal input.
            model.transform.Rotate(Vector3.back * velrot * Time.deltaTime * PlayerPrefs.GetFloat("h"));
        }

        if (timer > 0 && Time.time > shadowCD)
        {
            Instantiate(shadow, model.transform.position, model.transform.rotation);
            // Shadow copies are spawned at most every 0.025 s, or about 40 per second during a
            // dash.
            shadowCD = Time.time + .025f;
        }
        timer -= Time.deltaTime;

        // This check runs before the press count below, so release comes the frame after the tenth
        // press.
        if (cont >= 10)
        {

            sfx_control.SFXSource.PlayOneShot(sfx_control.paralisis_final);

            speed = saveSpeed;
            dashForce = saveDashforce;
            cont = 0;
            paralisado = false;
            textoPush.SetActive(false);

        }

        if (paralisado)
        {
            // Presses are counted only while paralysed.
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D))
            {
                sfx_control.SFXSource.PlayOneShot(sfx_control.paralisis_masheo);
                cont += 1;
            }
        }

    }

    /// <summary>
    /// LerpAngle with t 0.5 moves halfway to the target each frame. For example, horizontal 1 and a
    /// limit of -20 give z tilts of -10, then -15, from 0.
    /// </summary>
    void HorizontalLean(Transform target, float axis, float leanLimit, float lerpTime)
    {
        Vector3 targetEulerAngles = target.localEulerAngles;
        target.localEulerAngles = new Vector3(targetEulerAngles.x, targetEulerAngles.y, Mathf.LerpAngle(targetEulerAngles.z, axis * leanLimit, lerpTime));
    }

    void VerticalLean(Transform target, float axis, float leanLimit, float lerpTime)
    {
        Vector3 targetEulerAngles = target.localEulerAngles;
        target.localEulerAngles = new Vector3(Mathf.LerpAngle(targetEulerAngles.x, -axis * leanLimit, lerpTime), targetEulerAngles.y, targetEulerAngles.z);
    }

    void OnTriggerEnter(Collider collision)
    {
        // Only steering and dash force drop to 0; forward motion continues because anotherspeed is
        // untouched.
        if (collision.gameObject.CompareTag("BalaLazo")) //cuando le pega la bala del lazo se pone la speed en 0
        {
            sfx_control.SFXSource.PlayOneShot(sfx_control.vaquero_laso_impacto);
            speed = 0;
            dashForce = 0;
            textoPush.SetActive(true);
            paralisado = true;
        }
        if (collision.gameObject.CompareTag("SpeedBoost"))
        {
            // Each boost pickup toggles the speed: the first sets 100, the next sets 45.
            if (!speedboost)
            {
                anotherspeed = 100;
                speedboost = true;
                
            }
            else
            {
                
                anotherspeed = 45;
                speedboost = false;
            }

        }
        if (collision.gameObject.CompareTag("Checkpoint")) //Checkpoints
        {
            StaticVariables.Checkpoint = true;
            // The current rescue count is saved as the retry value.
            StaticVariables.RescueVacasRetry = StaticVariables.RescueVacas;
        }

        
    }
    void EfectoLimite(Vector3 posLimite,int ladoefecto)
    {
        
        // Within 5 units of a side, its image fades toward fullColor; otherwise it fades toward
        // transparente, at a rate of lerpColor × deltaTime.
        if (Vector3.Distance(this.transform.position, posLimite) < 5)
        {
            efectoLimites[ladoefecto].GetComponent<UnityEngine.UI.Image>().color = Color.Lerp(efectoLimites[ladoefecto].GetComponent<UnityEngine.UI.Image>().color, fullColor, lerpColor * Time.deltaTime);
        }
        else
        {
            efectoLimites[ladoefecto].GetComponent<UnityEngine.UI.Image>().color = Color.Lerp(efectoLimites[ladoefecto].GetComponent<UnityEngine.UI.Image>().color, transparente, lerpColor * Time.deltaTime);
        }

    }
}
