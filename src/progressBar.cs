/*
 * Shows level progress on a slider as the fraction of the starting distance to endLevel already
 * covered. It keeps the best fraction in PlayerPrefs under bestDistance and hides the
 * best-distance marker once the current run reaches it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class progressBar : MonoBehaviour
{
    public GameObject bestDistance;
    public Slider bestDistanceSlider;
    public Transform endLevel;
    public Slider currentDistance;
    private float maxDistance;
    public float bestScore;
    public float CurrentDistance;
    // Start is called before the first frame update
    void Start()
    {
        maxDistance = getDistance();
        
    }

    // Update is called once per frame
    void Update()
    {
        bestScore = PlayerPrefs.GetFloat("bestDistance");
        bestDistanceSlider.value = bestScore;

        // bestScore is read again every frame, so once the run passes it the saved value follows
        // CurrentDistance upward.
        if(CurrentDistance >= bestScore)
        {
            PlayerPrefs.SetFloat("bestDistance", CurrentDistance);
            bestDistance.SetActive(false);
        }
         // Progress updates only while the player's z is at or before endLevel's z.
         if( Movement.posicion.z <= endLevel.position.z)
        {
            // maxDistance is the distance at Start. With 200 units at start and 50 left, this
            // gives 1 − 50/200 = 0.75.
            float disFinal = 1 - (getDistance()/ maxDistance);
        setProgress(disFinal);
            CurrentDistance = disFinal;
            PlayerPrefs.SetFloat("lastDistance", disFinal);
        }
        
    }
    private float getDistance()
    {
        return Vector3.Distance(Movement.posicion, endLevel.position);
    }
    private void setProgress(float p)
    {
        currentDistance.value = p;
    }

}
