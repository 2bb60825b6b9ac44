using UnityEngine;
using UnityEngine.SceneManagement;

public class RedirectScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Trigger and collision contacts both load the victory scene after 0.9 s; each contact
    /// schedules its own load.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag=="Player")
        {
            Invoke("ChangeScene", 0.9f);
        }

    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag=="Player")
        {
            Invoke("ChangeScene", 0.9f);
        }
    }
    private void ChangeScene()
    {
        SceneManager.LoadScene("Victoria");
    }
}
