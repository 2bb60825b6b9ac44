/*
 * Ends a run when this object hits a Destructor-tagged collider or the player presses Space,
 * Return or Escape. StaticVariables.level chooses the scene: above level 1 the menu is loaded,
 * otherwise nivel1 is reloaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Destructor : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("Destructor"))
        {
            // Only the collision path clears nivelterminado and both rescue counters before going
            // to the menu; the key path loads the menu with them unchanged.
            if(StaticVariables.level > 1)
            {
            StaticVariables.nivelterminado = 0;
            StaticVariables.RescueVacas = 0;
            StaticVariables.RescueVacasCheckpoint = 0;
            Destroy(this.gameObject);
            SceneManager.LoadScene("menu" );  //Enviá nombre de la escena a la que pasarás luego del ganar
            }
            else
            {
            SceneManager.LoadScene("nivel1" );
            }
        }
    }

    void Update() 
        {
            if(Input.GetKeyDown(KeyCode.Space)||Input.GetKeyDown(KeyCode.Return)||Input.GetKeyDown(KeyCode.Escape))
            {
                if (StaticVariables.level <= 1)
                {
                SceneManager.LoadScene("nivel1" );
                }
                else
                {
                SceneManager.LoadScene("menu" );
                }

            }
                
        }
}
