/*
 * Escape pauses the game: every AudioSource is paused, Time.timeScale is set to 0 and the pause
 * panel is shown, and verificarPausa makes that state visible to other code. Continuar undoes
 * this, and Menu also resets all progress fields in StaticVariables before loading the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseManager : MonoBehaviour
{
    public GameObject pausa;

    public AudioSource[] audioSource;

    public static bool verificarPausa = false;
    void Start()
    {
        pausa.SetActive(false);
    }
    void Update()
    {
        // The list is rebuilt every frame, so Continuar and Menu unpause the sources found on the
        // last Update before they run.
        audioSource = FindObjectsOfType<AudioSource>();
        if(Input.GetKeyDown(KeyCode.Escape)){
            verificarPausa = true;

            foreach(AudioSource audio in audioSource)
            {
            audio.Pause();
            }
            Time.timeScale = 0;
            pausa.SetActive(true);
        }
    }

    public void Continuar()
    {
        PauseManager.verificarPausa = false;

        foreach(AudioSource audio in audioSource)
        {
            audio.UnPause();
        }
        
        Time.timeScale = 1;
        pausa.SetActive(false);
    }

    public void Menu()
    {
        PauseManager.verificarPausa = false;

        foreach(AudioSource audio in audioSource)
        {
            audio.UnPause();
        }

        Time.timeScale = 1;
        pausa.SetActive(false);
        
        StaticVariables.RescueVacasCheckpoint = 0;
        StaticVariables.RescueVacas = 0;
        StaticVariables.RescueVacasRetry = 0;
        StaticVariables.level = 1;
        StaticVariables.Checkpoint = false;
        StaticVariables.nivelterminado = 0;
        StaticVariables.tutoenemy = false;
        SceneManager.LoadScene("menu");
    }   
}
