/*
 * When a Player-tagged collider enters this trigger, every object in objetos is switched on and
 * the trigger then destroys itself, so it fires once.
 */
using UnityEngine;

public class ActivaSpawners : MonoBehaviour
{

    public GameObject[] objetos;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider target)
    {
        if (target.tag == "Player")
        {
            for (int i = 0; i < objetos.Length; i++)
            {
            objetos[i].SetActive(true);
            }
            Destroy(this.gameObject);
        }
    }
}
