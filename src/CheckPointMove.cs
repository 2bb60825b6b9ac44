/*
 * Saves and restores a checkpoint through static fields, which survive scene reloads. Entering the
 * trigger sets StaticVariables.Checkpoint and copies RescueVacas into RescueVacasRetry. On a later
 * Start with the flag set, RescueVacas is restored from that copy and the player is moved to
 * puntocheck.
 */
using UnityEngine;
public class CheckPointMove : MonoBehaviour
{
    public GameObject player;
    public GameObject puntocheck;

    void Start()
    {
        if(StaticVariables.Checkpoint){
            StaticVariables.RescueVacas = StaticVariables.RescueVacasRetry;
            player.transform.position = puntocheck.transform.position;
            Debug.Log(StaticVariables.RescueVacas);
            Debug.Log(StaticVariables.RescueVacasRetry);
            Debug.Log(StaticVariables.Checkpoint);
            Debug.Log(StaticVariables.RescueVacasCheckpoint);
            
        }
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider target)
    {
        if (target.tag=="Player")
        {
          StaticVariables.Checkpoint = true;         
          StaticVariables.RescueVacasRetry = StaticVariables.RescueVacas;
        }
    }
}
