/*
 * Each frame, shows the last and best distances from PlayerPrefs on two sliders. When the last
 * distance is at least the best, it hides BestDistance and labels a new record. JugarDeNuevo
 * restarts nivel1 with the counts cleared, or restarts nivel2 with RescueVacas restored from the
 * checkpoint. Menu clears progress, sets level 1 and loads the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class gameOver : MonoBehaviour
{
    public GameObject BestDistance;
    public Slider lastScore;
    public Slider bestScore;
    public TextMeshProUGUI texProgressBar;
    void Start()
    {
        
    }

    void Update()
    {
        lastScore.value = PlayerPrefs.GetFloat("lastDistance");
            bestScore.value = PlayerPrefs.GetFloat("bestDistance");

            // Ties count as a record, so when both values are 0 after the menu reset, the record
            // label shows.
            if(PlayerPrefs.GetFloat("lastDistance") >= PlayerPrefs.GetFloat("bestDistance"))
            {
                BestDistance.SetActive(false);
                texProgressBar.text = "nuevo record";
                
            }
            else
            {
                texProgressBar.text = "";
            }
    }

    public void JugarDeNuevo()
    {
        if(StaticVariables.level == 1)
        {
        StaticVariables.RescueVacas = 0;
        StaticVariables.RescueVacasCheckpoint = 0;
        SceneManager.LoadScene("nivel1");
        }
        else if(StaticVariables.level == 2)
        {
        StaticVariables.RescueVacas = StaticVariables.RescueVacasCheckpoint;
        SceneManager.LoadScene("nivel2");
        }
    }
    
    public void Menu()
    {
        StaticVariables.RescueVacas = 0;
        StaticVariables.RescueVacasCheckpoint = 0;
        StaticVariables.level = 1;
        SceneManager.LoadScene("menu");
    }
}
