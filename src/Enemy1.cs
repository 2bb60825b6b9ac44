/*
 * Runs an enemy through a timed life cycle measured by TiempoDeHuida. For 2 seconds it is pinned
 * to a random spawn offset from the camera, or 20 above the camera while spawBoss is set. From 2
 * to 4.5 seconds it sinks with its weapon off, and from 4.5 to 36 it roams inside the limit box
 * with the weapon on. From 36 to 45 it moves four times faster, stops firing and is scheduled for
 * removal. Its direction is the integer pair x, y, each -1, 0 or 1, re-rolled every 10 seconds by
 * timer.
 */
using UnityEngine;

public class Enemy1 : MonoBehaviour
{
    public float positionz;
    public float velocidad;
    public static bool spawBoss=false;
    public int x, y;
    private Rigidbody rb;
    public float LimitXmin, LimitXmax, LimitYmin, LimitYmax;
    public Vector2[] zonaAparicion;
    private int indiceZona;
    public GameObject arma;
    public float timer = 0;
    private float TiempoDeHuida=0;

    void Start()
    {
        indiceZona= Random.Range(0,zonaAparicion.Length);
        // Integer Random.Range excludes the upper bound, so each axis gets -1, 0 or 1.
        y=Random.Range(-1,2);
        x=Random.Range(-1,2);
        rb = GetComponent<Rigidbody>();
        arma.SetActive(false);
    }

    void Update()
    {
        TiempoDeHuida+=Time.deltaTime;
        timer=timer+Time.deltaTime;
        if(timer>10)
        {
            y=Random.Range(-1,2);
            x=Random.Range(-1,2);
            timer=0;
        }
        // A 0,0 pair would leave the enemy still, so it re-rolls once; if it lands on 0,0 again,
        // this check repeats next frame.
        if ((x==0 && y==0))
        {
            x=Random.Range(-1,2);
            y=Random.Range(-1,2);
        }
        if (TiempoDeHuida< 2 && spawBoss == false)
        {
            // The enemy is held at the camera position plus the chosen zonaAparicion offset,
            // positionz ahead of the player in depth; zonaAparicion must not be empty, or this
            // index fails.
            transform.position=new Vector3(camara.Camara.transform.position.x+zonaAparicion[indiceZona].x, camara.Camara.transform.position.y+zonaAparicion[indiceZona].y, Movement.posicion.z+positionz);
        }
        else if(TiempoDeHuida<2)
        {
            transform.position=new Vector3(camara.Camara.transform.position.x, camara.Camara.transform.position.y+20, Movement.posicion.z+positionz);
        }

        if(TiempoDeHuida>2 && TiempoDeHuida<4.5)
        {
            // The target is 40 below the camera, and lerping at 1*deltaTime closes only a small
            // part of the gap each frame, so the enemy drifts down smoothly.
            Vector3 nuevapos= new Vector3(camara.Camara.transform.position.x, camara.Camara.transform.position.y-40, Movement.posicion.z+positionz);
            Vector3 lerpy = Vector3.Lerp(transform.position,nuevapos,1f*Time.deltaTime);
            transform.position=lerpy;
            arma.SetActive(false);

        }
        else if(TiempoDeHuida>4.5&&TiempoDeHuida<36)
            {
                limit();
                // Keeps the rigidbody's z velocity and sets x and y from the direction; depth is
                // then eased toward positionz ahead of the player so the enemy keeps pace.
                rb.velocity = new Vector3(velocidad * x, velocidad * y, rb.velocity.z);
                Vector3 nuevapos= new Vector3(transform.position.x, transform.position.y, Movement.posicion.z+positionz);
                Vector3 lerpy = Vector3.Lerp(transform.position,nuevapos,1f*Time.deltaTime);
                transform.position=lerpy;
                arma.SetActive(true);
            }
        else if(TiempoDeHuida>36 && TiempoDeHuida<45)
        {
            // At four times the speed and with no limit() check, the enemy leaves the box; firing
            // is disabled and removal is scheduled 10 seconds later.
            rb.velocity = new Vector3(velocidad * 4 * x, velocidad *4 * y, rb.velocity.z);
            Vector3 nuevapos= new Vector3(transform.position.x, transform.position.y, Movement.posicion.z+positionz);
            Vector3 lerpy = Vector3.Lerp(transform.position,nuevapos,5f*Time.deltaTime);
            transform.position=lerpy;
            arma.GetComponent<ArmaEnemigo>().enabled = false;
            Destroy(gameObject,10);
        }
    }

    /// <summary>
    /// Eases back toward the box edge instead of snapping, and flips the direction on an axis only
    /// while it still points out past that limit, so it turns back once.
    /// </summary>
    void limit()
    {
        if (transform.position.x<LimitXmin)
        {

            Vector3 nuevapos= new Vector3(LimitXmin,transform.position.y, transform.position.z);
            transform.position=Vector3.Lerp(transform.position,nuevapos,1f*Time.deltaTime);
            if(x < 0)
            {
                x *= -1;
            }
        }

        if (transform.position.x>LimitXmax)
        {
            Vector3 nuevapos= new Vector3(LimitXmax,transform.position.y, transform.position.z);
            transform.position=Vector3.Lerp(transform.position,nuevapos,1f*Time.deltaTime);
            if(x > 0)
            {
                x *= -1;
            }
        }

        if (transform.position.y<LimitYmin)
        {

            Vector3 nuevapos= new Vector3(transform.position.x, LimitYmin, transform.position.z);
            transform.position=Vector3.Lerp(transform.position,nuevapos,1f*Time.deltaTime);
            if(y < 0)
            {
                y *= -1;
            }
        }

        if (transform.position.y>LimitYmax)
        {
            Vector3 nuevapos= new Vector3(transform.position.x, LimitYmax, transform.position.z);
            transform.position=Vector3.Lerp(transform.position,nuevapos,1f*Time.deltaTime);
            if(y > 0)
            {
                y *= -1;
            }
        }
    }

}
