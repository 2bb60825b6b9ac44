/*
 * Uses the same hit handling as VidaEnemy. On death it either just disappears or, when evento is
 * set, spawns every cow prefab at once, each offset from Cowpoint.
 */
using UnityEngine;

public class VidaEnemy4 : MonoBehaviour
{
    public float vida;
    public GameObject[] CowsPrefab;
    public Transform Cowpoint;

    public bool evento;
    public Vector3[] posVacas;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (vida <= 0&&!evento)
        {
            Destroy(gameObject);
        }
        if (vida <= 0 && evento)
        {
            // posVacas is indexed alongside CowsPrefab, so it needs at least as many entries.
            // Prefab 2, for example, appears at Cowpoint.position + posVacas[2].
            for (int i = 0; i < CowsPrefab.Length; i++)
            {
                Instantiate(CowsPrefab[i], Cowpoint.position + posVacas[i], CowsPrefab[i].transform.rotation);
            }
                Destroy(gameObject);

        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Damage matches VidaEnemy: balaYogurt takes a fixed 50, and the other tags read the
        // projectile classes' static daño.
        if (other.gameObject.tag == "balaLeche")
        {
            vida -= BalaLeche.daño;

        }
        else if (other.gameObject.tag == "balaChocolate")
        {
            vida -= Chocolatada.daño;

        }
        else if (other.gameObject.tag == "balaMantequilla")
        {
            vida -= Mantequilla.daño;

        }
        else if (other.gameObject.tag == "balaYogurt")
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
        if (collision.gameObject.tag == "balaQueso")
        {
            vida -= Queso.daño;
        }
    }
}
