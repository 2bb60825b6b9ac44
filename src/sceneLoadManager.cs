/*
 * SceneLoad shows the loading panel, waits a fixed 2 seconds, then loads the scene by build index
 * asynchronously, updating the loadbar slider every frame until the load is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class sceneLoadManager : MonoBehaviour
{
    [SerializeField] Slider loadbar;
    [SerializeField] GameObject loadPanel;

    public void SceneLoad(int sceneIndex)
    {
        loadPanel.SetActive(true);
        StartCoroutine(LoadAsync(sceneIndex));
        
    }
    IEnumerator LoadAsync(int sceneIndex)
    {
        yield return new WaitForSeconds(2f);
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        

        while (!operation.isDone)
        {
            Debug.Log(operation.progress);
            // Unity reports progress only up to 0.9 while loading, so dividing by 0.9 maps it onto
            // 0 to 1.
            loadbar.value = operation.progress / .9f;
            yield return null;
        }
    }
}
