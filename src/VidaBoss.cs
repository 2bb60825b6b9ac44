/*
 * Tracks boss health, flashes a damage colour on hits and runs the victory sequence. Each trigger
 * hit tagged with a bullet type subtracts that type's static daño from vida1. Update copies vida1
 * into the static vida and the slider, and restores the colour 0.1 seconds after a hit. When vida1
 * reaches zero while StaticVariables.nivelterminado is 0, the flag is set to 1 so the sequence
 * runs only once. The sequence hides the boss renderers, starts the explosion, adds RescueVacas to
 * RescueVacasCheckpoint, sets invulnerability, and loads Victoria after 10 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VidaBoss : MonoBehaviour
{
    public Renderer daño,emperador;
    public Color defauld,newColor;
    public Slider barraDeVida; 
    private float timer;
    private bool activartimer;
    public MeshRenderer toromodel;
    public ParticleSystem vacaxplode;

    public GameObject toroxplode;

    public int vida1;
    /// <summary>
    /// These are static so other scripts can read the health; vidamax is fixed from vida1 at Start.
    /// </summary>
    public static int vida, vidamax;
    public GameObject AlienMuerto;
    
    void Start()
    {
        var em = vacaxplode.emission;
        em.enabled = false;
        vidamax=vida1;
    }

    void Update()
    {
        barraDeVida.maxValue=vidamax;
        barraDeVida.value=vida;
        vida = vida1;
        if(vida1<=0 && StaticVariables.nivelterminado==0)
        {
            AlienMuerto.SetActive(true);
            toroxplode.SetActive(true);
            StaticVariables.nivelterminado =1;
            var em = vacaxplode.emission;
            em.enabled=true;
            toromodel.enabled=false;
            daño.enabled=false;
            emperador.enabled=false;
            StaticVariables.RescueVacasCheckpoint += StaticVariables.RescueVacas; 
            StaticVariables.invulnerability=true;
            // The coroutine is started by its name as a string, so the string must match
            // VictoriaScene exactly.
            StartCoroutine("VictoriaScene");
        }

        if(activartimer)
        {
         timer += Time.deltaTime;   
        }

        // The flash reset is skipped once the level has ended.
        if(timer>0.1 && StaticVariables.nivelterminado==0)
        {
            daño.material.color = defauld;
            timer = 0;
            activartimer = false;
        }
    }

    IEnumerator VictoriaScene()
    {

        yield return new WaitForSeconds(10);
        StaticVariables.invulnerability = false;
        SceneManager.LoadScene("Victoria");
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag=="balaLeche")
        {
            vida1 -= BalaLeche.daño;
            daño.material.color = newColor;
            activartimer=true;
            return;
        }

        if(other.gameObject.tag=="balaChocolate")
        {
            vida1 -= Chocolatada.daño;
            daño.material.color = newColor;
            activartimer=true;
            return;
        }

        if(other.gameObject.tag=="balaQueso")
        {
            vida1 -= Queso.daño;
            daño.material.color = newColor;
            activartimer=true;
            return;
        }

        if(other.gameObject.tag=="balaMantequilla")
        {
            vida1 -= Mantequilla.daño;
            daño.material.color = newColor;
            activartimer=true;
            return;
        }

        // Yogurt hits only flash the colour and take no health.
        if(other.gameObject.tag=="balaYogurt")
        {
            daño.material.color = newColor;
            activartimer=true;
        }
    }


}   
