/*
 * Runs the first-level tutorial as a chain of steps when StaticVariables.level is 0. Update
 * watches for the input each step asks for: A/D, W/S, Space, left click, then the object named
 * TutoEnemy being gone. It advances stepcounter at once and starts a coroutine that, after 2
 * seconds, sets that step's flag and shows the next prompt. Each check needs both the counter and
 * the previous step's flag, so input during the wait is ignored. The last step sets the player's
 * Movement.anotherspeed to 45 and level to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TutorialGuide : MonoBehaviour
{
    public bool tutorialSection;
    public bool HorizontalMove;
    public bool VerticalMove;
    public bool DashMove;
    public bool ShootMove;
    public bool DestroyEnemy;
    public int stepcounter;
    public TextMeshProUGUI tutotexto;
    public GameObject enemytuto;
    GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        // Only level 0 starts the tutorial. Otherwise tutorialSection keeps its Inspector value.
        if (StaticVariables.level == 0)
        {
            tutorialSection = true;
            stepcounter = 1;
            Debug.Log(stepcounter);
            tutotexto.text = "Presiona A y D para moverte Horizontalmente";
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (tutorialSection)
        {
            if (stepcounter==1&&HorizontalMove==false)
            {
                if (Input.GetKey(KeyCode.A)||Input.GetKey(KeyCode.D))
                {
                    // Moving to step 2 at once stops this branch from firing again on later frames
                    // while the key is still held.
                    stepcounter = 2;
                    Debug.Log(stepcounter);
                    StartCoroutine(toVerticalStep());
                }
            }
            // HorizontalMove turns true only 2 seconds later in toVerticalStep, so pressing W or S
            // before the new prompt appears does nothing.
            if (stepcounter == 2 && HorizontalMove == true)
            {
                if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S))
                {
                    stepcounter = 3;
                    Debug.Log(stepcounter);
                    StartCoroutine(toDashStep());
                }
            }
            if (stepcounter == 3 && VerticalMove == true)
            {
                if (Input.GetKey(KeyCode.Space))
                {
                    stepcounter = 4;
                    Debug.Log(stepcounter);
                    StartCoroutine(toShootStep());
                }
            }
            if (stepcounter == 4 && DashMove == true)
            {
                if (Input.GetMouseButton(0))
                {
                    stepcounter = 5;
                    Debug.Log(stepcounter);
                    StartCoroutine(toDestroyStep());
                }
            }
            if (stepcounter == 5 && ShootMove == true)
            {
                // GameObject.Find returns null once no active object named TutoEnemy exists, which
                // signals that the enemy is gone.
                if (GameObject.Find("TutoEnemy")==null)
                {
                    StartCoroutine(toSwitchGunStep());
                }
            }
        }
    }
    IEnumerator toVerticalStep()
    {
        yield return new WaitForSeconds(2f);
        HorizontalMove = true;
        tutotexto.text = "Presiona W y S para moverte Verticalmente";

    }
    IEnumerator toDashStep()
    {
        yield return new WaitForSeconds(2f);
        VerticalMove = true;
        tutotexto.text = "Presiona W,A,S,D + Espacio para Deslizarte";

    }
    IEnumerator toShootStep()
    {
        yield return new WaitForSeconds(2f);
        DashMove = true;
        tutotexto.text = "Presiona Click Izquierdo para disparar";
        // Raises the shared tutorial enemy flag in the same step that asks the player to shoot.
        StaticVariables.tutoenemy = true;
    }
    IEnumerator toDestroyStep()
    {
        yield return new WaitForSeconds(2f);
        ShootMove = true;
        tutotexto.text = "Destruye la nave enemiga para continuar";
    }
    IEnumerator toSwitchGunStep()
    {
        tutotexto.text = "Cambia el tipo de armas con Click Derecho";
        yield return new WaitForSeconds(2f);
        DestroyEnemy = true;
        // Sets the speed and level 1 together. Reloading this scene, or the Nivel loader in
        // ResponseRedirectScene, then skips the tutorial.
        player.GetComponent<Movement>().anotherspeed = 45f;
        tutorialSection = false;
        StaticVariables.level = 1;
        tutotexto.text = "";
    }
}
