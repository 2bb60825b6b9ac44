/*
 * While the player stays in this trigger, adds cantidad to PlayerHUD.vida once every damageTime
 * seconds; a negative cantidad lowers it.
 */
using UnityEngine;

public class LifeManipulator : MonoBehaviour
{
    public int cantidad;
    public float damageTime;
    float currentDamageTime;

    void Start()
    {
        
    }
    private void OnTriggerStay(Collider other) 
    {
        if (other.tag == "Player")
        {
            currentDamageTime += Time.deltaTime;
            if (currentDamageTime > damageTime)
            {
                PlayerHUD.vida += cantidad;
                currentDamageTime = 0; 
                Debug.Log("toco");
            }
        }
    }
}
