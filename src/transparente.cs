using UnityEngine;

/// <summary>
/// Fades a renderer toward transparentes by a fixed fraction per frame, and the object is destroyed
/// tiempodestruccion seconds after the first frame.
/// </summary>
public class transparente : MonoBehaviour
{
    public float tiempodestruccion;
    public float shadowtime;
    public Renderer color;
    public Color transparentes;
    // Start is called before the first frame update
    void Start()
    {
        color = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
            // Reading .material creates an instance for this renderer, so the fade does not change
            // other objects that share the material.
            color.material.color = Color.Lerp(color.material.color, transparentes, shadowtime * Time.deltaTime);
            Destroy(gameObject, tiempodestruccion);

    }
}
