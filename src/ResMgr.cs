/*
 * Loads Resources assets either synchronously or in a MonoMgr coroutine; prefabs come back as new
 * scene instances, and other assets come back as loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ResMgr : BaseManager<ResMgr>
{
    public T Load<T>(string path) where T : Object
    {
        T res = Resources.Load<T>(path);
        // A missing path gives null, which fails this test and is returned as null.
        if (res is GameObject)
        {
            return GameObject.Instantiate(res);
        }
        else
        {
            return res;
        }
    }

    public void LoadAsync<T>(string path, UnityAction<T> callBack) where T : Object
    {
        BaseManager<MonoMgr>.Instence.StartCoroutine(CoroLoadAsync(path, callBack));
    }

    IEnumerator CoroLoadAsync<T>(string path, UnityAction<T> callBack) where T : Object
    {
        ResourceRequest rr = Resources.LoadAsync<T>(path);
        // Resumes once the request completes, then passes the asset, or an instance of it, to the
        // callback.
        yield return rr;

        if (rr.asset is GameObject)
        {
            callBack(GameObject.Instantiate(rr.asset) as T);
        }
        else
        {
            callBack(rr.asset as T);
        }
    }
}
