/*
 * When the player enters this trigger, one random prefab from Formaciones is spawned at genpoint
 * with the prefab's own rotation, and the trigger then destroys itself so it fires once.
 */
using UnityEngine;

public class GeneradorFormaciones : MonoBehaviour
{
    public GameObject[] Formaciones;

    public Transform genpoint;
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
            int r = Random.Range(0,Formaciones.Length);
            Instantiate(Formaciones[r], genpoint.position, Formaciones[r].transform.rotation);
            Destroy(this.gameObject);
        }
    }
}
