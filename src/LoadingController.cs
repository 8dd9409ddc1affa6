/*
 * Waits 1.833 s, then loads the main menu scene in the background with activation held back. Load
 * progress drives a fill bar and a marker, and the scene is activated after two one-second pauses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour
{
    public Image imLoading;
    public Transform imLoadingTran;
    void Start()
    {
        StartCoroutine(Loading());
    }

    IEnumerator Loading()
    {
        yield return new WaitForSeconds(1.833f);
        imLoading.fillAmount = 0;
        imLoadingTran.localPosition = new Vector3(-349, 0, 0);
        AsyncOperation async = SceneManager.LoadSceneAsync("[2]MainMenu");
        async.allowSceneActivation = false;
        while (async.progress < 0.5f)
        {
            imLoading.fillAmount = async.progress;
            // Marker x spans -349 to 349 as progress goes from 0 to 1; progress 0.5 puts it at 0.
            imLoadingTran.localPosition = new Vector3(-349 + (async.progress * 698), 0, 0);
            yield return null;
        }
        yield return new WaitForSeconds(1);
        // With activation held, Unity stops progress at 0.9, so this loop waits only for 0.89.
        while (async.progress < 0.89f)
        {
            imLoading.fillAmount = async.progress;
            imLoadingTran.localPosition = new Vector3(-349 + (async.progress * 698), 0, 0);
            yield return null;
        }
        yield return new WaitForSeconds(1);
        imLoading.fillAmount = 1;
        imLoadingTran.localPosition = new Vector3(349, 0, 0);
        async.allowSceneActivation = true;
    }
}
