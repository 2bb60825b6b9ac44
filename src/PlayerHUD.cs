/*
 * Shows the player's health bar, two ammo counters and the rescued-cow count. It ends the run when
 * the shared static vida reaches zero. Other scripts lower vida, and Update clamps it to 0–250
 * each frame before mapping it onto the bar's fill.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerHUD : MonoBehaviour
{
    public TextMeshProUGUI ammo1;
    public TextMeshProUGUI ammo2;
    public TextMeshProUGUI rescueVacas;
    public GameObject explode;
    public MeshRenderer spacecow;
    public static float vida=250;
    public Image barraDeVida;
    // Start is called before the first frame update
    void Start()
    {

        vida = 250;
        updateRescueVacas(StaticVariables.RescueVacasRetry);
        spacecow.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        vida = Mathf.Clamp(vida, 0, 250);
        // Dividing by the maximum gives a 0–1 fill, so vida 125 fills half the bar.
        barraDeVida.fillAmount = vida / 250;
        // While StaticVariables.invulnerability is set, zero health ends nothing. Otherwise the
        // ship mesh hides, the explosion shows, Game Over loads after 0.9 s and this object is
        // removed after 1 s.
        if (vida<=0&&!StaticVariables.invulnerability)
        {
            spacecow.enabled = false;
            explode.SetActive(true);
            Invoke("ChangeScene", 0.9f);
            Destroy(gameObject, 1f);
        }


    }
    void ChangeScene()
    {
        SceneManager.LoadScene("Game Over");
    }
    public void updateAmmo1(string ammo, int tipoammo)
    {
        // tipoammo 1 shows an infinity sign instead of the count passed in.
        if (tipoammo==1)
        {
            ammo1.text = "∞";
        }
        else
        {
            ammo1.text = ammo;
        }
    }
    public void updateAmmo2(string ammo, int tipoammo)
    {
        if (tipoammo == 1)
        {
            ammo2.text = "∞";
        }
        else
        {
            ammo2.text = ammo;
        }
    }
    public void updateRescueVacas(int vacas)
    {
        rescueVacas.text = vacas.ToString();
    }

}
