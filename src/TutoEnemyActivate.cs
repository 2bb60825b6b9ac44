using UnityEngine;

public class TutoEnemyActivate : MonoBehaviour
{
    public GameObject[] objetos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Setting the flag back to false makes this a one-shot. objetos needs at least two
        // entries.
        if (StaticVariables.tutoenemy == true)
        {
            objetos[0].SetActive(true);
            objetos[1].SetActive(true);

            StaticVariables.tutoenemy = false;
        }
    }
}
