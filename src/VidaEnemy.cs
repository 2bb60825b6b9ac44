/*
 * Tracks an enemy's health and subtracts each projectile type's damage on hit. When health reaches
 * zero or below, it removes the enemy and drops one random cow prefab at Cowpoint.
 */
using UnityEngine;

public class VidaEnemy : MonoBehaviour
{
    public float vida;
    [Space]
    [Header("SistemaLoot")]
    public GameObject[] CowsPrefab;
    public Transform Cowpoint;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (vida<=0)
        {
            if (gameObject.tag=="vaquero")
            {
                // A vaquero's death clears camara.detenerCamara and moves the object tagged
                // BalaLazo to the world origin.
                camara.detenerCamara = false;
                GameObject.FindGameObjectWithTag("BalaLazo").transform.position = Vector3.zero;            
            }
            Destroy(gameObject);
            // With int bounds Random.Range excludes Length, so three prefabs give index 0, 1 or 2.
            // Destroy takes effect at frame end, so the drop still spawns.
            int suertevaca = Random.Range(0, CowsPrefab.Length);
            Instantiate(CowsPrefab[suertevaca], Cowpoint.position, CowsPrefab[suertevaca].transform.rotation);
            
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Tags balaLeche, balaChocolate, balaMantequilla and balaQueso subtract the static daño of
        // BalaLeche, Chocolatada, Mantequilla and Queso (1 and 30 for the last two at start).
        // balaYogurt subtracts a fixed 50.
        if (other.gameObject.tag=="balaLeche")
        {
            vida -= BalaLeche.daño;

        }else if (other.gameObject.tag == "balaChocolate")
        {
            vida -= Chocolatada.daño;

        }else if (other.gameObject.tag == "balaMantequilla")
        {
            vida -= Mantequilla.daño;

        }else if (other.gameObject.tag == "balaYogurt")
        {
            vida -= 50;
        }
        else if (other.gameObject.tag == "balaQueso")
        {
            vida -= Queso.daño;
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        // Covers balaQueso contacts that arrive as collisions rather than trigger entries.
        if (collision.gameObject.tag == "balaQueso")
        {
            vida -= Queso.daño;
        }
    }
}
