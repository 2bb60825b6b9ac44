/*
 * Turns this object toward the player each frame. While the static disparar flag is set, it starts
 * a coroutine that waits 2 s and then fires a bala copy if the cadence deadline has passed. The
 * flag is set from cambioAtaques and cleared here once the timer passes 10; below half health the
 * cadence becomes cadenciaMtadDeVida.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class disparoBoss : MonoBehaviour
{
    public GameObject bala;
    public float tiempoDisparo;
    public float cadenciaDisparo;
    public float cadenciaMtadDeVida;

    /// <summary>
    /// Static, so cambioAtaques sets and clears it without a reference, and all instances share it.
    /// </summary>
    public static bool disparar;

    public float VelocidadRotacion;
    float timer;

    private static GameObject sfx_obj;
    public SFXControl sfx_control;
    public AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
		sfx_obj         = GameObject.Find("sfx_object");
        sfx_control    = sfx_obj.GetComponent<SFXControl>();
    }

    // Update is called once per frame
    void Update()
    {
        Apuntar();
        if (disparar)
        {
            StartCoroutine(Dispara());
        }
    }
    void Apuntar()
    {
        // Slerp at VelocidadRotacion * deltaTime eases toward the player rather than snapping;
        // LookRotation needs a non-zero direction.
        Vector3 posicionDir = Movement.posicion - transform.position;
        Debug.DrawRay(transform.position, posicionDir);
        Quaternion rotacionNueva = Quaternion.LookRotation(posicionDir);

        transform.rotation = Quaternion.Slerp(transform.rotation, rotacionNueva, VelocidadRotacion * Time.deltaTime);
    }
    IEnumerator Dispara()
    {
        yield return new WaitForSeconds(2);
        // deltaTime is added on the frame the coroutine resumes, 2 s after it was started.
        timer += Time.deltaTime;
        if (timer > 10)
        {
            disparar = false;
            timer = 0;
        }
        // tiempoDisparo is an absolute Time.time deadline, so only one bullet per cadenciaDisparo
        // seconds passes even if several coroutines resume in the same frame.
        if (Time.time > tiempoDisparo)
        {
            audioSource.PlayOneShot(sfx_control.emperador_mirada_lactea_disparo);
            Instantiate(bala, transform.position, transform.rotation);
            tiempoDisparo = Time.time + cadenciaDisparo;
        }
        if (VidaBoss.vida < VidaBoss.vidamax * 0.5f)
        {
            cadenciaDisparo = cadenciaMtadDeVida;
        }
    }
}
