/*
 * Chooses background music in Start from the active scene's name. For most listed scenes an intro
 * clip plays once and the looping clip is scheduled to start after the intro's length, giving an
 * intro-then-loop sequence. A scene whose name is not listed plays nothing. entradaBoss reaches
 * BGMSource and the boss clips through this component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;


public class BGMControl : MonoBehaviour
{
    private string nameofscene;

    public AudioSource BGMSource;

    public AudioClip main_menu_A;
    public AudioClip main_menu_B;

    public AudioClip prologue;

    public AudioClip lv_1A;
    public AudioClip lv_1B;
    public AudioClip lv_2A;
    public AudioClip lv_2B;
    public AudioClip boss_A;
    public AudioClip boss_B;

    public AudioClip epilogue_A;
    public AudioClip epilogue_B;

    [SerializeField]
    public AudioMixer volBGM;


    // Start is called before the first frame update
    void Start()
    {
        nameofscene = (SceneManager.GetActiveScene()).name;
        switch (nameofscene)
        {
            case "menu":
                BGMSource.loop = false;
                // PlayOneShot plays the intro without using clip, so clip can then be swapped to
                // the loop; PlayDelayed by main_menu_A.length starts that loop as the intro ends.
                BGMSource.PlayOneShot(main_menu_A);
                BGMSource.clip = main_menu_B;
                BGMSource.loop = true;
                BGMSource.PlayDelayed(main_menu_A.length);
                break;

            // The prologue uses one clip, played once through PlayOneShot with no delayed loop
            // queued after it.
            case "Prologo":
                BGMSource.loop = true;
                BGMSource.PlayOneShot(prologue);
                break;

            case "nivel1":
                BGMSource.loop = true && lv_1A;
                BGMSource.PlayOneShot(lv_1A);
                BGMSource.clip = lv_1B;
                BGMSource.loop = true;
                BGMSource.PlayDelayed(lv_1A.length);
                break;

            case "nivel2":
                BGMSource.loop = false;
                BGMSource.PlayOneShot(lv_2A);
                BGMSource.clip = lv_2B;
                BGMSource.loop = true;
                BGMSource.PlayDelayed(lv_2A.length);
                break;

            case "Epilogo":
                BGMSource.loop = false;
                BGMSource.PlayOneShot(epilogue_A);
                BGMSource.clip = epilogue_B;
                BGMSource.loop = true;
                BGMSource.PlayDelayed(epilogue_A.length);
                break;
        }

    }


    // Update is called once per frame
    void Update()
    {

    }

}
