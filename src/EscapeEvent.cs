/*
 * Handles Escape, or a direct OnClick call, in one of two ways: it shows the quit dialog, or it
 * loads the named scene asynchronously if a name is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class EscapeEvent : MonoBehaviour {
    public string sceneName;
    public GameObject dialog_load;
    public bool leaveTheApplication;

    AsyncOperation async;

    // Update is called once per frame
    void Update () {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClick();
        }
    }

    public void OnClick()
    {
        if (leaveTheApplication)
        {
            dialog_load.SetActive(true);
        }
        else
        {
            if (!string.IsNullOrEmpty(sceneName)) { StartCoroutine("LoadSceneAsync"); }
        }
    }

    IEnumerator LoadSceneAsync()
    {
        if (!string.IsNullOrEmpty(sceneName))
        {
            async = SceneManager.LoadSceneAsync(sceneName);
            while (!async.isDone)
            {
                // Time scale is reset to 1 after each waited frame, so a paused game runs again
                // while the load completes.
                yield return 0;
                Time.timeScale = 1;
            }
        }

    }
}
