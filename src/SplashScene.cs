/*
 * Waits two seconds of scaled time and then loads the scene named in sceneToLoad.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScene : MonoBehaviour
{
    public string sceneToLoad = "HomeScene";

    void Start()
    {
        StartCoroutine(DelayAndLoadScene());
    }

    IEnumerator DelayAndLoadScene()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene(sceneToLoad);
    }
}
