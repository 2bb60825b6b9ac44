/*
 * When the player touches this object on level 1, by trigger or collision, ChangeSceneNivel2 is
 * scheduled 0.9 s later; it saves the rescue count as the checkpoint, sets level 2 and loads the
 * Victoria scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextLevel : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
        private void OnTriggerEnter(Collider other) 
    {
        if(other.gameObject.tag=="Player" && StaticVariables.level == 1)
        {
            
            Invoke("ChangeSceneNivel2",0.9f);
            
        }
    }

        private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag=="Player" && StaticVariables.level == 1)
        {
            
            Invoke("ChangeSceneNivel2",0.9f);
            
        }
    }

    void ChangeSceneNivel2()
        {
            
            // Saving the checkpoint here lets gameOver restore RescueVacas when level 2 is
            // replayed.
            StaticVariables.RescueVacasCheckpoint = StaticVariables.RescueVacas;

            StaticVariables.level = 2;
            SceneManager.LoadScene("Victoria", LoadSceneMode.Single);
        }
}
