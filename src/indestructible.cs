/*
 * From its first Update, keeps its GameObject alive across scene loads.
 */
using UnityEngine;

public class indestructible : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

        DontDestroyOnLoad(gameObject);
    }
}
