/*
 * Plays the end-of-level tally. It takes the rescued-cow count from StaticVariables, then spawns
 * one cow prefab about every 0.2 seconds, counting up on screen with a random moo and a pulsing
 * number until the count matches. SpawnCow and the Spawntime coroutine call each other in turn,
 * and Start begins the chain after 2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class ScoreSpawner : MonoBehaviour
{

    public GameObject cow;
    private int score;
    private int maxscore;
    public TextMeshProUGUI scoretext;
    

    private static GameObject sfx_obj;
    public SFXControl sfx_control;
    // Start is called before the first frame update
    void Start()
    {
        // Resets the stored best distance that progressBar compares each run against.
        PlayerPrefs.SetFloat("bestDistance", 0);
        // The count moves into maxscore and the shared total is zeroed, so the next level starts
        // counting from 0.
        maxscore = StaticVariables.RescueVacas;
        StaticVariables.RescueVacas = 0;
        score = 0;
        // With no cow rescued none is spawned, and the score already matches maxscore.
        if (maxscore > 0)
        {
            Invoke("SpawnCow", 2f);
        }
        scoretext.text = score.ToString();
       

    }

    // Update is called once per frame
    void Update()
    {
        // Once the count reaches maxscore, at once when it is 0, the text is set to scale 3 every
        // frame.
        if (score==maxscore)
        {
            scoretext.rectTransform.localScale = new Vector3(3, 3, 3);
        }
    }
    void SpawnCow()
    {
        StartCoroutine("Spawntime");
    }
    IEnumerator Spawntime()
    {
        StartCoroutine(Pulse());
        Instantiate(cow, transform.position, cow.transform.rotation);
        score += 1;
        scoretext.text = score.ToString();
        // With int bounds Random.Range excludes 5, so each of the five cases 0–4 can occur.
        switch (Random.Range(0, 5))
        {
            case 0:
                sfx_control.SFXSource.PlayOneShot(sfx_control.mujido_amarilla);
                break;
            case 1:
                sfx_control.SFXSource.PlayOneShot(sfx_control.mujido);
                break;
            case 2:
                sfx_control.SFXSource.PlayOneShot(sfx_control.mujido_naranja);
                break;
            case 3:
                sfx_control.SFXSource.PlayOneShot(sfx_control.mujido_rosa);
                break;
            case 4:
                sfx_control.SFXSource.PlayOneShot(sfx_control.mujido_marron);
                break;
        }
       
        yield return new WaitForSeconds(.2f);
        // With maxscore 3, cows appear at about 2.0, 2.2 and 2.4 seconds; score then equals 3 and
        // the chain stops.
        if (score<maxscore)
        {
            SpawnCow();
        }
    }

    /// <summary>
    /// Each spawn starts its own Pulse, so several can run at once. The scale climbs from 1 to 20
    /// and back in 0.01 steps per frame, about 1900 frames each way.
    /// </summary>
    IEnumerator Pulse()
    {
        float i = 1;
        while (i<=20f)
        {
            scoretext.rectTransform.localScale = new Vector3(i, i, i);
            yield return new WaitForEndOfFrame();

            i += 0.01f;
        }
        // Snaps to exactly 20, since repeated float additions of 0.01 drift from the round value.
        scoretext.rectTransform.localScale = new Vector3(20, 20, 20);
        i = 20;
        // Shrinks back from 20 to 1 in steps of 0.01 each frame.
        while (i >= 1f)
        {
            scoretext.rectTransform.localScale = new Vector3(i, i, i);
            yield return new WaitForEndOfFrame();

            i -= 0.01f;
        }
        scoretext.rectTransform.localScale = new Vector3(1, 1, 1);
    }

}
