/*
 * Runs the main menu. Start shows only the main panel, resets the stored best distance, finds
 * sfx_object for UI sounds and syncs the fullscreen toggle. The button handlers switch panels,
 * quit, reload the menu scene, and pass slider values to the mixer parameters Musica and SFX.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.UI;


public class MenuManager : MonoBehaviour

{
public Toggle toggle;
public GameObject botones;
public GameObject textEnter;
public GameObject menuPrincipal;
public GameObject menuOpciones;
public GameObject creditos;
static GameObject sfx_obj;
public SFXControl sfx_control;

    [SerializeField]
    public AudioMixer volBGM, volSFX;

    void Start()
    {
        // bestDistance goes back to 0 each time the menu starts, so the record shown in gameOver
        // lasts only until the menu is loaded again.
        PlayerPrefs.SetFloat("bestDistance",0);

        menuOpciones.SetActive(false);
        menuPrincipal.SetActive(true);
        creditos.SetActive(false);

        // Needs an object named sfx_object that has SFXControl in the scene; it is looked up by
        // name on every Start.
        sfx_obj = GameObject.Find("sfx_object");
        sfx_control = sfx_obj.GetComponent<SFXControl>();

        if(Screen.fullScreen)
        {
            toggle.isOn = true;
        }
        else{
            toggle.isOn = false;
        }
        
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return))
        {
            textEnter.SetActive(false);
            botones.SetActive(true);
        }

    }
    
    /// <summary>
    /// Plays the start sound only; this method loads no scene itself.
    /// </summary>
    public void Jugar()
    {
        
        sfx_control.SFXSource.PlayOneShot(sfx_control.menu_start);
        
    }

    public void Opciones ()
    {
        menuOpciones.SetActive(true);
        menuPrincipal.SetActive(false);
        sfx_control.SFXSource.PlayOneShot(sfx_control.menu_confirm);
    }
    public void Creditos()
    {
        sfx_control.SFXSource.PlayOneShot(sfx_control.menu_confirm);
        menuPrincipal.SetActive(false);
        creditos.SetActive(true);
        
    }

    public void Salir()
    {

        // Clears the intro flag so that InicioLogo shows the logo and the Return prompt on the
        // next launch.
        PlayerPrefs.SetInt("intro",0);
        Application.Quit();
    }

    public void Menu()
    {
        sfx_control.SFXSource.PlayOneShot(sfx_control.menu_cancel);
        SceneManager.LoadScene("menu");
    } 
    
    public void Music(float music)
    {
        volBGM.SetFloat("Musica", music);
    }
    public void SFX(float sfx)
    {
        volSFX.SetFloat("SFX", sfx);
    }
    
    public void regresarMenuPrincipal()
    {
    menuOpciones.SetActive(false);
    menuPrincipal.SetActive(true);
    creditos.SetActive(false);
    sfx_control.SFXSource.PlayOneShot(sfx_control.menu_cancel);
    }

    public void PantallaCompleta(bool pantallaCompleta)
    {
        Screen.fullScreen = pantallaCompleta;
    }
}
