/*
 * After timer seconds, spawns enemigo at this object's position and rotation, then destroys this
 * spawner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnEnemigos : MonoBehaviour
{
    public GameObject enemigo;
    public float timer;
    void Start()
    {
        
    }
    void Update()
    {
        StartCoroutine(Spawnear());
    }

    IEnumerator Spawnear()
    {
        yield return new WaitForSeconds(timer);
        Instantiate(enemigo, transform.position, transform.rotation);
        Destroy(this.gameObject);
    }
}
