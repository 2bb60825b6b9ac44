/*
 * Controls the intro screen. After desactivarlogo seconds, or at once if the intro flag in
 * PlayerPrefs is 1, the logo and transition are hidden. Pressing Return after that time sets the
 * flag and swaps the prompt for the buttons, and on later visits the stored flag shows the buttons
 * straight away.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class InicioLogo : MonoBehaviour
{
    public GameObject logo;
    public GameObject transicion;

    public GameObject botones;
    public GameObject textEnter;

    float timer;
    public float desactivarlogo;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        
        if(timer > desactivarlogo || PlayerPrefs.GetInt("intro",0) == 1)
        {
            logo.SetActive(false);
            transicion.SetActive(false);

        }
        
        if(Input.GetKeyDown(KeyCode.Return) && timer > desactivarlogo)
        {
            
            PlayerPrefs.SetInt("intro",1);
            textEnter.SetActive(false);
            botones.SetActive(true);
        }

        if(PlayerPrefs.GetInt("intro",0) == 1)
        {
            PlayerPrefs.SetInt("intro",1);
            textEnter.SetActive(false);
            botones.SetActive(true);
        }
    }
}
