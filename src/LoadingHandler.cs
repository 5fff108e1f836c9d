/*
 * Loads the scene named in StaticVariables._sSceneToLoad when Start runs, logging the name first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingHandler : MonoBehaviour
{
    void Start()
    {
        Debug.Log("---- Loading Scene :::: " + StaticVariables._sSceneToLoad);
        SceneManager.LoadScene(StaticVariables._sSceneToLoad);
    }
}
