/*
 * Drives the player's weapon, which has two HUD ammo slots. Each slot holds a type code: 1 milk, 2
 * chocolate, 3 yogurt, 4 butter, 5 cheese, going by which Disparo method each code reaches.
 * selectedammo picks the slot the left button fires. Update routes input to the Disparo method for
 * that slot's type and pushes the remaining count to PlayerHUD. A Disparo method that spends a
 * type's last unit drops the slot back to milk and redraws it through UpdateHUDammo. Tagged cows
 * refill ammo through ObtenerMunicion or heal the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmaLeche : MonoBehaviour
{
    /// <summary>
    /// Static, so shared by every ArmaLeche; each instance's Start assigns it again.
    /// </summary>
    private static GameObject sfx_obj;
    public SFXControl sfx_control;

    [Space, Header("DisparoLeche")]
    public GameObject spawnPoint;
    public GameObject BalaLeche;
    /// <summary>
    /// Time.time before which milk cannot fire again; DisparoLeche moves it forward by
    /// cadenciaDisparoLeche after each shot.
    /// </summary>
    public float tiempoDisparoLeche;
    public float cadenciaDisparoLeche;

    [Space, Header("DisparoChocolatada")]
    public GameObject BalaChocolatada;
    public float tiempoDisparoChocolatada;
    public float cadenciaDisparoChocolatada;
    /// <summary>
    /// Static, so the chocolate count is shared by all instances; ObtenerMunicion sets it to 100
    /// and each chocolate shot takes one.
    /// </summary>
    public static int chocomunicion;

    [Space, Header("DisparoYogurt")]
    public GameObject balaYogurt;
    /// <summary>
    /// Next allowed yogurt shot time, advanced by CadenciaDisparo after each shot.
    /// </summary>
    private float tiempoDisparo;
    public float CadenciaDisparo;
    public static int yogumunicion;
    /// <summary>
    /// Sideways offset of the next yogurt shot; its sign flips after every shot, so with 2 the
    /// shots land at +2, -2, +2 on x.
    /// </summary>
    public int cambio;

    [Space, Header("DisparoMantequilla")]
    public GameObject mantequilla;
    /// <summary>
    /// Butter count, set to 900 on pickup and spent one unit per frame while the button is held.
    /// </summary>
    public static float mantimunicion;
    /// <summary>
    /// True while the looping butter clip is playing, so releasing the button knows to stop it.
    /// </summary>
    private bool activarAudioMantequilla;
    /// <summary>
    /// Copy of the butter count taken before each spend, for display only.
    /// </summary>
    public float mostrarmun;

    [Space, Header("DisparoQueso")]
    public GameObject queso;
    public float tiempoDisparoQueso;
    public float cadenciaDisparoQueso;
    /// <summary>
    /// Unlike the other special ammo this count is per instance; pickup sets it to 30.
    /// </summary>
    private float municionQueso;

    [Space, Header("TraceColors")]
    public TrailRenderer trace1;
    public TrailRenderer trace2;
    public Material MilkTrace;
    public Material YogurtTrace;
    public Material ChocoTrace;
    public Material ButterTrace;
    public Material QuesoTrace;

    [Space, Header("HUD")]
    public GameObject ammoimg1;
    public GameObject ammoimg2;
    public GameObject ammomark1;
    public GameObject ammomark2;
    /// <summary>
    /// Indexed by ammo type minus one, so index 0 is milk and index 4 is cheese; both arrays need
    /// at least five sprites.
    /// </summary>
    public Sprite[] selectedAmmo;
    public Sprite[] unselectedAmmo;
    private PlayerHUD hud;
    /// <summary>
    /// Type code in HUD slot 1; 1 is milk, which has no count and is the fallback when a type runs
    /// out.
    /// </summary>
    public int ammotype1;
    public int ammotype2;
    /// <summary>
    /// 0 fires slot 1 and 1 fires slot 2; switchAmmo toggles it on right click.
    /// </summary>
    public int selectedammo;
    public Sprite selectedmark;
    public Sprite unselectedmark;

    [Space, Header("SFX")]
    public AudioClip audioLeche;
    public AudioClip audioChocolate;
    public AudioClip audioYogurt;
    public AudioClip audioQueso;
    public AudioClip audioMantequilla;
    /// <summary>
    /// Plays the shot sounds and the looping butter clip; taken from this GameObject in Start.
    /// </summary>
    private AudioSource audioSource;
    public GameObject healup;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an object named "sfx_object" carrying SFXControl; the cow pickup sounds play
        // through it.
        sfx_obj = GameObject.Find("sfx_object");             
        sfx_control = sfx_obj.GetComponent<SFXControl>();

        audioSource = GetComponent<AudioSource>();
        ammotype1 = 1; // leche para empezar
        ammotype2 = 1;
        // PlayerHUD must sit on this same GameObject, since every ammo and rescue update goes
        // through it.
        hud = this.GetComponent<PlayerHUD>();
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing fires, switches or stops while PauseManager reports a pause.
        if (!PauseManager.verificarPausa)
        {
            // Releasing the button ends the looping butter sound that was started on press.
            if (Input.GetMouseButtonUp(0))
            {
                if (activarAudioMantequilla == true)
                {
                    audioSource.clip = null;
                    activarAudioMantequilla = false;
                    audioSource.loop = false;
                    audioSource.Stop();
                }
            }

            // Each pair below tests the selected slot and its type, so one Disparo method runs per
            // frame. The HUD count is refreshed every frame the button is held, even when a
            // cooldown blocks the shot.
            if (Input.GetMouseButton(0))
            {
                if (selectedammo == 0 && ammotype1 == 1)
                {
                    DisparoLeche();
                    // Milk is unlimited, so the HUD is always given "1" for it.
                    upAmmo1("1", 1);
                }
                else if (selectedammo == 1 && ammotype2 == 1)
                {
                    DisparoLeche();
                    upAmmo2("1", 1);
                }
                // A Disparo call can drop the slot to milk mid-frame; the later checks only test
                // types 2 to 5, so milk does not fire until the next frame.
                if (selectedammo == 0 && ammotype1 == 2)
                {
                    DisparoChocolatada();
                    upAmmo1(chocomunicion.ToString(), 2);
                }
                else if (selectedammo == 1 && ammotype2 == 2)
                {
                    DisparoChocolatada();
                    upAmmo2(chocomunicion.ToString(), 2);
                }
                if (selectedammo == 0 && ammotype1 == 3)
                {
                    DisparoYogurt();
                    upAmmo1(yogumunicion.ToString(), 3);
                }
                else if (selectedammo == 1 && ammotype2 == 3)
                {
                    DisparoYogurt();
                    upAmmo2(yogumunicion.ToString(), 3);
                }
                if (selectedammo == 0 && ammotype1 == 4)
                {
                    // Only on the frame the button goes down does the butter clip start looping;
                    // holding keeps it going until release.
                    if (Input.GetMouseButtonDown(0))
                    {
                        audioSource.clip = audioMantequilla;
                        activarAudioMantequilla = true;
                        audioSource.Play();
                        audioSource.loop = true;
                    }
                    // Butter has no cooldown, spawning one piece per frame, so 900 units last 15
                    // seconds at 60 frames per second.
                    DisparoMantequilla();
                    upAmmo1(mantimunicion.ToString(), 4);
                }
                else if (selectedammo == 1 && ammotype2 == 4)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        audioSource.clip = audioMantequilla;
                        activarAudioMantequilla = true;
                        audioSource.Play();
                        audioSource.loop = true;
                    }
                    DisparoMantequilla();
                    upAmmo2(mantimunicion.ToString(), 4);
                }
                if (selectedammo == 0 && ammotype1 == 5)
                {
                    DisparoQueso();
                    upAmmo1(municionQueso.ToString(), 5);
                }
                else if (selectedammo == 1 && ammotype2 == 5)
                {
                    DisparoQueso();
                    upAmmo2(municionQueso.ToString(), 5);
                }
            }

            // Right click swaps the active slot, then redraws both slot icons and trail colours.
            if (Input.GetMouseButtonDown(1))
            {
                switchAmmo(selectedammo);
                UpdateHUDammo(ammotype1, ammotype2);
            }

        }
    }

    /// <summary>
    /// Redraws both slot icons from the given codes. The selected slot gets its selectedAmmo sprite
    /// and sets both trail materials; the other gets its unselectedAmmo sprite. Each case also
    /// refreshes that slot's count text. Codes outside 1 to 5 fall to default and leave the slot
    /// unchanged. Callers pass the current ammotype1 and ammotype2.
    /// </summary>
    private void UpdateHUDammo(int ammotype1, int ammotype2)
    {
        switch (ammotype1)
        {
            case 1:
                if (selectedammo == 0)
                {
                    ammoimg1.GetComponent<Image>().sprite = selectedAmmo[0];
                    upAmmo1("1", 1);
                    trace1.material = MilkTrace;
                    trace2.material = MilkTrace;
                }
                else
                {
                    ammoimg1.GetComponent<Image>().sprite = unselectedAmmo[0];
                    upAmmo1("1", 1);
                }
                break;
            case 2:
                if (selectedammo == 0)
                {
                    ammoimg1.GetComponent<Image>().sprite = selectedAmmo[1];
                    upAmmo1(chocomunicion.ToString(), 2);
                    trace1.material = ChocoTrace;
                    trace2.material = ChocoTrace;
                }
                else
                {
                    ammoimg1.GetComponent<Image>().sprite = unselectedAmmo[1];
                    upAmmo1(chocomunicion.ToString(), 2);
                }
                break;
            case 3:
                if (selectedammo == 0)
                {
                    ammoimg1.GetComponent<Image>().sprite = selectedAmmo[2];
                    upAmmo1(yogumunicion.ToString(), 3);
                    trace1.material = YogurtTrace;
                    trace2.material = YogurtTrace;
                }
                else
                {
                    ammoimg1.GetComponent<Image>().sprite = unselectedAmmo[2];
                    upAmmo1(yogumunicion.ToString(), 3);
                }
                break;
            case 4:
                if (selectedammo == 0)
                {
                    ammoimg1.GetComponent<Image>().sprite = selectedAmmo[3];
                    upAmmo1(mantimunicion.ToString(), 4);
                    trace1.material = ButterTrace;
                    trace2.material = ButterTrace;
                }
                else
                {
                    ammoimg1.GetComponent<Image>().sprite = unselectedAmmo[3];
                    upAmmo1(mantimunicion.ToString(), 4);
                }
                break;
            case 5:
                if (selectedammo == 0)
                {
                    ammoimg1.GetComponent<Image>().sprite = selectedAmmo[4];
                    upAmmo1(municionQueso.ToString(), 5);
                    trace1.material = QuesoTrace;
                    trace2.material = QuesoTrace;
                }
                else
                {
                    ammoimg1.GetComponent<Image>().sprite = unselectedAmmo[4];
                    upAmmo1(municionQueso.ToString(), 5);
                }
                break;
            default:
                break;
        }
        // Slot 2 follows the same scheme; trails change here only when slot 2 is selected, so one
        // of the two switches sets them.
        switch (ammotype2)
        {
            case 1:
                if (selectedammo == 1)
                {
                    ammoimg2.GetComponent<Image>().sprite = selectedAmmo[0];
                    upAmmo2("1", 1);
                    trace1.material = MilkTrace;
                    trace2.material = MilkTrace;
                }
                else
                {
                    ammoimg2.GetComponent<Image>().sprite = unselectedAmmo[0];
                    upAmmo2("1", 1);
                }
                break;
            case 2:
                if (selectedammo == 1)
                {
                    ammoimg2.GetComponent<Image>().sprite = selectedAmmo[1];
                    upAmmo2(chocomunicion.ToString(), 2);
                    trace1.material = ChocoTrace;
                    trace2.material = ChocoTrace;
                }
                else
                {
                    ammoimg2.GetComponent<Image>().sprite = unselectedAmmo[1];
                    upAmmo2(chocomunicion.ToString(), 2);
                }
                break;
            case 3:
                if (selectedammo == 1)
                {
                    ammoimg2.GetComponent<Image>().sprite = selectedAmmo[2];
                    upAmmo2(yogumunicion.ToString(), 3);
                    trace1.material = YogurtTrace;
                    trace2.material = YogurtTrace;
                }
                else
                {
                    ammoimg2.GetComponent<Image>().sprite = unselectedAmmo[2];
                    upAmmo2(yogumunicion.ToString(), 3);
                }
                break;
            case 4:
                if (selectedammo == 1)
                {
                    ammoimg2.GetComponent<Image>().sprite = selectedAmmo[3];
                    upAmmo2(mantimunicion.ToString(), 4);
                    trace1.material = ButterTrace;
                    trace2.material = ButterTrace;
                }
                else
                {
                    ammoimg2.GetComponent<Image>().sprite = unselectedAmmo[3];
                    upAmmo2(mantimunicion.ToString(), 4);
                }
                break;
            case 5:
                if (selectedammo == 1)
                {
                    ammoimg2.GetComponent<Image>().sprite = selectedAmmo[4];
                    upAmmo2(municionQueso.ToString(), 5);
                    trace1.material = QuesoTrace;
                    trace2.material = QuesoTrace;
                }
                else
                {
                    ammoimg2.GetComponent<Image>().sprite = unselectedAmmo[4];
                    upAmmo2(municionQueso.ToString(), 5);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Toggles from the value passed in: 0 becomes 1 and anything else becomes 0. The two marks are
    /// swapped to match.
    /// </summary>
    private void switchAmmo(int ammo)
    {
        if (ammo == 0)
        {
            selectedammo = 1;
            ammomark1.GetComponent<Image>().sprite = unselectedmark;
            ammomark2.GetComponent<Image>().sprite = selectedmark;
        }
        else
        {
            selectedammo = 0;
            ammomark1.GetComponent<Image>().sprite = selectedmark;
            ammomark2.GetComponent<Image>().sprite = unselectedmark;
        }
    }

    private void DisparoLeche()
    {
        // Cooldown example: with cadenciaDisparoLeche 0.25, a shot at Time.time 10 blocks further
        // shots until after 10.25.
        if (Time.time > tiempoDisparoLeche)
        {
            audioSource.PlayOneShot(audioLeche);
            // Two bullets, 3 units either side of the spawn point on x and 5 ahead on z,
            // unrotated; their own script moves them.
            Instantiate(BalaLeche, new Vector3(spawnPoint.transform.position.x + 3, spawnPoint.transform.position.y, spawnPoint.transform.position.z + 5), Quaternion.identity);
            Instantiate(BalaLeche, new Vector3(spawnPoint.transform.position.x - 3, spawnPoint.transform.position.y, spawnPoint.transform.position.z + 5), Quaternion.identity);
            tiempoDisparoLeche = Time.time + cadenciaDisparoLeche;

        }
    }

    private void DisparoChocolatada()
    {
        // Needs both the cooldown and chocolate ammo; one pair of bullets costs one unit.
        if (Time.time > tiempoDisparoChocolatada && chocomunicion > 0)
        {
            audioSource.PlayOneShot(audioChocolate);
            Instantiate(BalaChocolatada, new Vector3(spawnPoint.transform.position.x + 2, spawnPoint.transform.position.y, spawnPoint.transform.position.z + 5), Quaternion.identity);
            Instantiate(BalaChocolatada, new Vector3(spawnPoint.transform.position.x - 2, spawnPoint.transform.position.y, spawnPoint.transform.position.z + 5), Quaternion.identity);
            tiempoDisparoChocolatada = Time.time + cadenciaDisparoChocolatada;
            chocomunicion--;
            // When chocolate runs out, the slot that just fired reverts to milk, so milk fires
            // next without the player switching.
            if(selectedammo == 0 && chocomunicion <= 0)
            {
                this.ammotype1 = 1;
                this.UpdateHUDammo(this.ammotype1, this.ammotype2);
            } else if (selectedammo == 1 && chocomunicion <= 0)
            {
                this.ammotype2 = 1;
                this.UpdateHUDammo(this.ammotype1, this.ammotype2);
            }
        }
    }

    private void DisparoYogurt()
    {
        if (Time.time > tiempoDisparo && yogumunicion > 0)
        {
            audioSource.PlayOneShot(audioYogurt);
            // One bullet per shot, placed to alternate sides by cambio.
            Instantiate(balaYogurt, new Vector3(spawnPoint.transform.position.x + cambio, spawnPoint.transform.position.y, spawnPoint.transform.position.z + 5), Quaternion.identity);
            tiempoDisparo = Time.time + CadenciaDisparo;
            yogumunicion--;
            cambio *= -1;
            if (selectedammo == 0 && yogumunicion <= 0)
            {
                this.ammotype1 = 1;
                this.UpdateHUDammo(this.ammotype1, this.ammotype2);
            }
            else if (selectedammo == 1 && yogumunicion <= 0)
            {
                this.ammotype2 = 1;
                this.UpdateHUDammo(this.ammotype1, this.ammotype2);
            }
        }
    }

    private void DisparoMantequilla()
    {
        // Recorded before the spend, so it holds the count at the start of this frame.
        mostrarmun = mantimunicion;
        if (mantimunicion > 0)
        {
            mantimunicion--;
            Instantiate(mantequilla, spawnPoint.transform.position, Quaternion.identity);
            // The button may still be held on the last unit, so the looping sound is stopped here
            // before the slot reverts to milk.
            if(selectedammo == 0 && mantimunicion <= 0)
            {
                audioSource.clip = null;
                activarAudioMantequilla = false;
                audioSource.loop = false;
                audioSource.Stop();
                this.ammotype1 = 1;
                this.UpdateHUDammo(this.ammotype1, this.ammotype2);
            }
            else if (selectedammo == 1 && mantimunicion <= 0)
            {
                audioSource.clip = null;
                activarAudioMantequilla = false;
                audioSource.loop = false;
                audioSource.Stop();
                this.ammotype2 = 1;
                this.UpdateHUDammo(this.ammotype1, this.ammotype2);
            }
        }

    }

    private void DisparoQueso()
    {
        if (Time.time > tiempoDisparoQueso && municionQueso > 0)
        {
            // One unit buys a spread of three pieces, 4 right, 4 left and 4 up from the spawn
            // point, each 5 ahead.
            municionQueso--;
            audioSource.PlayOneShot(audioQueso);
            Instantiate(queso, new Vector3(spawnPoint.transform.position.x + 4, spawnPoint.transform.position.y, spawnPoint.transform.position.z + 5), Quaternion.identity);
            Instantiate(queso, new Vector3(spawnPoint.transform.position.x - 4, spawnPoint.transform.position.y, spawnPoint.transform.position.z + 5), Quaternion.identity);
            Instantiate(queso, new Vector3(spawnPoint.transform.position.x, spawnPoint.transform.position.y + 4, spawnPoint.transform.position.z + 5), Quaternion.identity);
            tiempoDisparoQueso = Time.time + cadenciaDisparoQueso;
            if (selectedammo == 0 && municionQueso <= 0)
            {
                this.ammotype1 = 1;
                this.UpdateHUDammo(this.ammotype1, this.ammotype2);
            } else if (selectedammo == 1 && municionQueso <= 0)
            {
                ammotype2 = 1;
                this.UpdateHUDammo(ammotype1, ammotype2);
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Each coloured cow tag gives its ammo type, counts as a rescue and is destroyed. The tags
        // are tested one after another, but one object carries only one tag.
        if (collision.gameObject.tag == "VacaChocolate")
        {
            sfx_control.SFXSource.PlayOneShot(sfx_control.mujido_marron);
            this.ObtenerMunicion(2);
            this.UpdateHUDammo(this.ammotype1, this.ammotype2);
            Destroy(collision.gameObject);
            StaticVariables.RescueVacas++;
            this.upRescueVacas();
        }
        if (collision.gameObject.tag == "VacaYogurt")
        {
            sfx_control.SFXSource.PlayOneShot(sfx_control.mujido_rosa);
            this.ObtenerMunicion(3);
            this.UpdateHUDammo(this.ammotype1, this.ammotype2);
            Destroy(collision.gameObject);
            StaticVariables.RescueVacas++;
            this.upRescueVacas();
        }
        if (collision.gameObject.tag == "VacaMantequilla")
        {
            sfx_control.SFXSource.PlayOneShot(sfx_control.mujido_naranja);
            this.ObtenerMunicion(4);
            this.UpdateHUDammo(this.ammotype1, this.ammotype2);
            Destroy(collision.gameObject);
            StaticVariables.RescueVacas++;
            this.upRescueVacas();
        }
        if (collision.gameObject.tag == "VacaQueso")
        {
            sfx_control.SFXSource.PlayOneShot(sfx_control.mujido_amarilla);
            this.ObtenerMunicion(5);
            this.UpdateHUDammo(this.ammotype1, this.ammotype2);
            Destroy(collision.gameObject);
            StaticVariables.RescueVacas++;
            this.upRescueVacas();
        }
        // The plain cow gives no ammo; it adds 40 to the static PlayerHUD.vida and turns on the
        // healup object.
        if (collision.gameObject.tag == "VacaNeutral")
        {
            sfx_control.SFXSource.PlayOneShot(sfx_control.mujido);
            PlayerHUD.vida += 40;
            StaticVariables.RescueVacas++;
            this.upRescueVacas();
            healup.SetActive(true);
            Destroy(collision.gameObject);
        }
    }

    private void upRescueVacas()
    {
        // Passes the shared rescue total, which the caller raised just before, to the HUD.
        this.hud.updateRescueVacas(StaticVariables.RescueVacas);
    }

    private void ObtenerMunicion(int ammotype)
    {
        // si no son uno de los dos actuales, sobreescribe uno
        if(this.ammotype1 != ammotype && this.ammotype2 != ammotype)
        {
            // Milk slots are filled first, slot 1 before slot 2, and when both hold special types
            // slot 1 is overwritten. For example, slots (2, 3) picking up butter become (4, 3),
            // and slots (2, 1) picking up cheese become (2, 5). A type already in a slot is only
            // refilled.
            if (this.ammotype1 == 1 && this.ammotype2 == 1)
            {
                this.ammotype1 = ammotype;
            } else if (this.ammotype1 > 1 && this.ammotype2 == 1)
            {
                this.ammotype2 = ammotype;
            } else if (this.ammotype1 == 1 && this.ammotype2 > 1)
            {
                this.ammotype1 = ammotype;
            } else if (this.ammotype1 > 1 && this.ammotype2 > 1)
            {
                this.ammotype1 = ammotype;
            }
        }
        // Refill sets the count rather than adding to it, so 5 chocolate left becomes 100, not
        // 105. The count of a type pushed out of its slot is kept as it was.
        switch (ammotype)
        {
            case 2:
                chocomunicion = 100;
                break;
            case 3:
                yogumunicion = 12;
                break;
            case 4:
                mantimunicion = 900;
                break;
            case 5:
                municionQueso = 30;
                break;
            default:
                break;
        }
        UpdateHUDammo(this.ammotype1, this.ammotype2);
    }

    private void upAmmo1(string ammo, int tipo)
    {
        // Hands the count text and type code to PlayerHUD slot 1; upAmmo2 does the same for slot
        // 2.
        this.hud.updateAmmo1(ammo, tipo);
    }

    private void upAmmo2(string ammo, int tipo)
    {
        this.hud.updateAmmo2(ammo, tipo);
    }
}
