/*
 * Drives an enemy that loops between teleporting and firing a laser. Start runs a centre teleport:
 * particle emission plays for CanalizacionTeleport seconds, then the enemy jumps to
 * CentroAparicion and shoots. Each shot schedules a side teleport two seconds later. Each side
 * jump to a random PosicionTransport entry schedules another after two more seconds, so side jumps
 * repeat indefinitely. Setting fullteleport adds one extra side teleport on the next frame.
 */
using UnityEngine;using System.Collections;public class enemy3 : MonoBehaviour{public GameObject player;public float positionz;public Transform CentroAparicion;public Transform LaserRecibidor;public Transform[] PosicionTransport;public ParticleSystem EnemyTeleport;public float CanalizacionTeleport;public bool isTeleporting;public bool fullteleport;public Camera playercamera;   public Transform laserOrigin; /* Origen del rayo laser, comienzo de disparo */         public float gunRange;  // Alcance arma
public float laserDuration = 1f;     //  Duración del rayo laser en segundos
 /// <summary>
 /// Every frame z is overwritten with the player's z plus positionz (player at 10, positionz 5
 /// gives 15), so teleport targets only supply x and y.
 /// </summary>
 private LineRenderer laserLine;void Start(){laserLine=GetComponent<LineRenderer>();EnemyTeleports(1);}void Update(){this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, player.transform.position.z + positionz);if(fullteleport){fullteleport=false;EnemyTeleports(2);}}void Idle(){StartCoroutine(IdleTime());}IEnumerator IdleTime(){yield return new WaitForSeconds(2f);EnemyTeleports(2);}void Shoot(){laserLine.SetPosition(0,laserOrigin.position);// Guarda la posición inicial del rayo láser
// The ray starts at the centre of playercamera's view and aims at LaserRecibidor; the end point is
// only set on a miss, at full gunRange. The coroutines started next all run at once.
Vector3 rayOrigin=playercamera.ViewportToWorldPoint(new Vector3(0.5f,0.5f,0f));Vector3 direccion=(LaserRecibidor.position-rayOrigin).normalized;RaycastHit hit;
//Intenta un rayo en la dirección del enemigo
if(!Physics.Raycast(rayOrigin,direccion,out hit,gunRange)){laserLine.SetPosition(1,rayOrigin+ direccion *gunRange);}StartCoroutine(ChargingLaser());StartCoroutine(ShootLaser());StartCoroutine(LaserLazo());}IEnumerator ChargingLaser(){yield return new WaitForSeconds(2f);}IEnumerator ShootLaser(){laserLine.enabled = true;//Mostrar el rayo láser
yield return new WaitForSeconds(laserDuration);//Espera durante la duración del rayo láser
laserLine.enabled = false;//Oculta el rayo láser
}IEnumerator LaserLazo(){yield return new WaitForSeconds(2f);EnemyTeleports(2);}void EnemyTeleports(int tipo){var emissionModule=EnemyTeleport.emission;emissionModule.enabled = true;if(tipo == 1){StartCoroutine(TeleportCenter());}else{StartCoroutine(TeleportSide());}}IEnumerator TeleportCenter(){yield return new WaitForSeconds(CanalizacionTeleport);var emissionModule=EnemyTeleport.emission;emissionModule.enabled = false;transform.position = CentroAparicion.transform.position;Shoot();}IEnumerator TeleportSide(){yield return new WaitForSeconds(CanalizacionTeleport);var emissionModule=EnemyTeleport.emission;emissionModule.enabled = false;int r = Random.Range(0,PosicionTransport.Length);transform.position = PosicionTransport[r].transform.position;Idle();}}
