/*
 * Plays the boss entrance once the player comes within empesarEntrada: the level music stops, a
 * laugh plays, and a timer drives the steps. This object turns, opens a portal at 4 s and shrinks
 * from 5 s. From 7 s it sits on the ship while the boss renderer is shown. Meanwhile the ship is
 * held 80 units ahead of the player and, from 8 s, eases toward 80 units ahead of the camera.
 * After 10 s music restarts with the boss loop clip, the ship's attack components and the health
 * bar are enabled, and this component disables itself.
 */
using UnityEngine;

public class entradaBoss : MonoBehaviour
{
    public ParticleSystem portal;
    public Renderer naveBoss;
    public GameObject BarraVidaBoss;
    public GameObject nave;
    float distanciaPlayer;
    public float empesarEntrada;
    bool entrada;
    public float timer;


    private static GameObject sfx_obj;
    private GameObject bgm_obj;
    public SFXControl sfx_control;
    private BGMControl bgm_control;

    // Start is called before the first frame update
    void Start()
    {
		// Needs scene objects named sfx_object and bgm_object, or the GetComponent calls throw.
		sfx_obj         = GameObject.Find("sfx_object");
        bgm_obj         = GameObject.Find("bgm_object");
        sfx_control    = sfx_obj.GetComponent<SFXControl>();
        bgm_control    = bgm_obj.GetComponent<BGMControl>();

        naveBoss.enabled = false;

    }

    // Update is called once per frame
    void Update()
    {
        distanciaPlayer = Vector3.Distance(transform.position, Movement.posicion);
        // entrada latches, so the stop and the laugh happen only once.
        if (distanciaPlayer<empesarEntrada && !entrada)
        {
            bgm_control.BGMSource.Stop();
            entrada = true;
            sfx_control.SFXSource.PlayOneShot(sfx_control.emperador_risa);
        }
        if(entrada)
        {
            // Only the clip is swapped here; it starts playing with Play at 10 s.
            bgm_control.BGMSource.clip = bgm_control.boss_B;
            
            Quaternion rotacion = Quaternion.Euler(0, -90, 0);
            timer += Time.deltaTime;
            nave.transform.position = new Vector3(nave.transform.position.x, nave.transform.position.y, Movement.posicion.z + 80);

            transform.rotation = Quaternion.Lerp(transform.rotation, rotacion, 1 * Time.deltaTime);
        }
        if (timer > 4 && timer < 4.1)
        {
            portal.Play();
        }
        if (timer>5)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, 3 * Time.deltaTime);
        }
        if(timer>7)
        {
            transform.position = nave.transform.position;
            naveBoss.enabled = true;
        }
        if(timer>8)
        {
            Vector3 posicion = new Vector3(camara.Camara.transform.position.x, camara.Camara.transform.position.y, camara.Camara.transform.position.z+80);
            nave.transform.position = Vector3.Lerp(nave.transform.position, posicion, 3*Time.deltaTime);
        }
        if(timer>10)
        {
            bgm_control.BGMSource.Play();
            nave.GetComponent<Movimiento>().enabled = true;
            nave.GetComponent<cambioAtaques>().enabled = true;
            GetComponent<entradaBoss>().enabled = false;
            BarraVidaBoss.SetActive(true);
            naveBoss.enabled = true;
        }
    }
}
