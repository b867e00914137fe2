/*
 * Loads scenes by name, either directly or asynchronously on the MonoMgr runner while broadcasting
 * progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class ScenesMgr : BaseManager<ScenesMgr>
{

    public void LoadScene(string sceneName,UnityAction callBack)
    {

        SceneManager.LoadScene(sceneName);
        // Invoked directly after the LoadScene call returns, in the same method.
        callBack();
    }


    public void LoadSceneAsync(string sceneName, UnityAction callBack)
    {
        BaseManager<MonoMgr>.Instence.StartCoroutine(CoroLoadSceneAsync(sceneName, callBack));
    }

    IEnumerator CoroLoadSceneAsync(string name, UnityAction callBack)
    {
        AsyncOperation ao=SceneManager.LoadSceneAsync(name);
        while (!ao.isDone)
        {
            // Sends UPDATE_SCENE_PROGRESS with the current progress each frame until the operation
            // is done, and only then runs callBack.
            BaseManager<EventCenter>.Instence.SendMessage("UPDATE_SCENE_PROGRESS", ao.progress);
            yield return ao.progress;
        }

        callBack();
    }
}
