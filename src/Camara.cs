/*
 * Follows the player with smoothing, in one of two modes set by the static detenerCamara flag.
 * While the flag is set, the camera tracks only the player's depth and the limites objects are
 * disabled. Otherwise it follows x, y+10 and depth, and the limites objects are enabled again.
 */
using UnityEngine;

public class camara : MonoBehaviour
{
    public GameObject[] limites;
    public static bool detenerCamara=false;
    public float distancia;

    /// <summary>
    /// Static handle to this transform, so that Enemy1 can place itself relative to the camera.
    /// </summary>
    public static Transform Camara;

    void Start()
    {
        Camara = GetComponent<Transform>();
        detenerCamara=false;
    }

    void Update()
    {
        Camara.position = transform.position;
        if(detenerCamara==true)
        {
            Vector3 nuevapos= new Vector3(transform.position.x, transform.position.y,Movement.posicion.z-distancia);
            // A factor of 5*deltaTime covers about a twelfth of the remaining distance per frame
            // at 60 fps, so the camera eases instead of snapping.
            Vector3 lerpy = Vector3.Lerp(transform.position,nuevapos,5f*Time.deltaTime);
            transform.position=lerpy;
            foreach(var bc in limites)
            {
                bc.SetActive(false);
            }
            
        }
        else
        {
            
            Vector3 nuevapos= new Vector3(Movement.posicion.x, Movement.posicion.y+10, Movement.posicion.z-distancia);
            Vector3 lerpy = Vector3.Lerp(transform.position,nuevapos,5f*Time.deltaTime);
            transform.position=lerpy;
            foreach(var bc in limites)
            {
                bc.SetActive(true);
            }
        }
    }
}
