/*
 * On start, sets the Rigidbody moving upward at speed while keeping its x velocity, and shows the
 * checkpoint rescue count in scoretext.
 */
using UnityEngine;
using TMPro;


public class Creditos : MonoBehaviour
{
  public float speed;
  Rigidbody rbd;
  public TextMeshProUGUI scoretext;

    void Start()
    {
        rbd = GetComponent<Rigidbody>();
        Move();
        scoretext.text = StaticVariables.RescueVacasCheckpoint.ToString();
    }
    
    void Move()
    {
        rbd.velocity = new Vector3(rbd.velocity.x, speed);
    }
}
