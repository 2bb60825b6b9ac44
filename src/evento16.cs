/*
 * Spawns asteroids for 35 seconds, one every cadenciaSpaw seconds. Each appears at a random
 * puntoSpaw offset from the camera in x and y, and at the player's z from Movement.posicion. When
 * cont equals 15, 20, 25 or 30, asteroideB is spawned instead of asteroideA.
 */
using UnityEngine;

public class evento16 : MonoBehaviour
{
    public GameObject asteroideA;
    public GameObject asteroideB;
    public Vector2[] puntoSpaw;
    public float timer;
    float tiempoSpaw;
    public float cadenciaSpaw;
    public int cont;
    void Start()
    {
        
    }
    void Update() {
        timer += Time.deltaTime;
        if(Time.time > tiempoSpaw){
            int r = Random.Range(0, puntoSpaw.Length);  
            if(cont == 15|| cont == 20 || cont == 25 || cont ==30){
                Instantiate(asteroideB, new Vector3(camara.Camara.transform.position.x + puntoSpaw[r].x, camara.Camara.transform.position.y + puntoSpaw[r].y, Movement.posicion.z), Quaternion.identity);    
            }
            else{
                Instantiate(asteroideA, new Vector3(camara.Camara.transform.position.x + puntoSpaw[r].x, camara.Camara.transform.position.y + puntoSpaw[r].y, Movement.posicion.z), Quaternion.identity);
            }
            cont+=1;
            // The next spawn time is an absolute game time starting at 0, so the first asteroid
            // appears on the first frame.
            tiempoSpaw = Time.time + cadenciaSpaw;
        }
        if(timer >35){
            Destroy(this.gameObject);
        }
    }
}
