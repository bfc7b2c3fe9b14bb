/*
 * Loads the FramGame scene asynchronously and shows the progress through the fill of
 * loading_index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 加载页
/// </summary>
public class LoadIngGame : MonoBehaviour {

    public Image loading_index;
    AsyncOperation async;
    private float progressValue;

    void Start() {
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene() {
        async = SceneManager.LoadSceneAsync("FramGame");
        async.allowSceneActivation = false;
        while (async.isDone == false) {
            // While scene activation is held back, Unity's progress stops at 0.9. From there the
            // bar jumps to full and activation is allowed, after which isDone becomes true and the
            // loop ends.
            if (async.progress < 0.9f) {
                progressValue = async.progress;
            } else {
                progressValue = 1.0f;
            }
            loading_index.fillAmount = progressValue;
            if (progressValue >= 0.9) {
                async.allowSceneActivation = true;
            }
            yield return null;
        }
    }
}
