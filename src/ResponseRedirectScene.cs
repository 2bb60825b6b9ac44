/*
 * Loads scenes by name for UI callers. It resolves the names Nivel and Prologo against shared
 * progress in StaticVariables, and loads any other name as given.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResponseRedirectScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void LoadLevel(string sceneName)
    {
        if (sceneName=="Nivel")
        {
            // Level 1 loads Nivel1. Level 2 loads Nivel2 until nivelterminado is 1, then Epilogo.
            // Any other level loads nothing.
            if (StaticVariables.level==1)
            {
                SceneManager.LoadScene("Nivel1");
            }
            else if(StaticVariables.level==2&&StaticVariables.nivelterminado==0)
            {
                SceneManager.LoadScene("Nivel2");
            }
            else if (StaticVariables.level == 2 && StaticVariables.nivelterminado == 1)
            {
                SceneManager.LoadScene("Epilogo");
            }
        }
        else if(sceneName=="Prologo")
        {
            // Any nonzero level becomes 1 and level 0 stays 0, so a player past the tutorial
            // (which TutorialGuide runs only at level 0) does not repeat it. The finished flag is
            // cleared either way.
            if (StaticVariables.level!=0)
            {
                StaticVariables.level = 1;
            }
            else
            {

                StaticVariables.level = 0;
                
            }
            StaticVariables.nivelterminado = 0;
            SceneManager.LoadScene("Prologo");
        }
        else
        {
            SceneManager.LoadScene(sceneName);
        }
    }

}
