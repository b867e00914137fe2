/*
 * Gives managers that are not MonoBehaviours frame updates and coroutines by forwarding to one
 * MonoController on a GameObject that is created when MonoMgr is first accessed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class MonoMgr : BaseManager<MonoMgr>
{
    private MonoController controller;
    public MonoMgr()
    {
        GameObject go = new GameObject("MonoController");
        controller = go.AddComponent<MonoController>();
        // Kept across scene loads, so registered updates and running coroutines continue after a
        // scene change.
        GameObject.DontDestroyOnLoad(go);
    }
    public void AddUpdateFunc(UnityAction func)
    {
        controller.AddUpdateFunc(func);
    }

    public void RemoveUpdateFunc(UnityAction func)
    {
        controller.RemoveUpdateFunc(func);
    }
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        return controller.StartCoroutine(routine);
    }

    public void StopCoroutine(Coroutine routine)
    {
        controller.StopCoroutine(routine);
    }

    public void StopAllCoroutines()
    {
        controller.StopAllCoroutines();
    }
}
