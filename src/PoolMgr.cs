/*
 * Reuses GameObjects by name. PushObj deactivates an object and parks it under a per-name child of
 * a Pool root, and GetObj hands back a parked one or loads a new instance asynchronously from
 * Resources. Results always come through the callback: right away for pooled objects, and after
 * the async load for new ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class PoolData
{
    public GameObject fatherObj;
    public List<GameObject> objLst;

    public PoolData(string poolDataName,GameObject poolRoot)
    {
        fatherObj = new GameObject(poolDataName);
        fatherObj.transform.parent = poolRoot.transform;
        objLst = new List<GameObject>();
    }

    public GameObject GetObj()
    {
        // Takes the oldest parked object; callers must first check that objLst is not empty, as
        // PoolMgr.GetObj does.
        GameObject go = objLst[0];
        objLst.RemoveAt(0);
        go.SetActive(true);
        go.transform.parent = null;
        return go;
    }

    public void PushObj(GameObject obj)
    {
        obj.SetActive(false);
        objLst.Add(obj);
        obj.transform.parent = fatherObj.transform;
    }
}

public class PoolMgr : BaseManager<PoolMgr>
{
    private Dictionary<string, PoolData> poolDic = new Dictionary<string, PoolData>();

    private GameObject poolRoot;
    public void GetObj(string path,string name,UnityAction<GameObject> callback)
    {
        if (poolRoot==null)
        {
            poolRoot = new GameObject("Pool");
        }
        if (poolDic.ContainsKey(name) && poolDic[name].objLst.Count > 0)
        {
            callback(poolDic[name].GetObj());
        }
        else
        {
            BaseManager<ResMgr>.Instence.LoadAsync<GameObject>(path, (o) =>
             {
                 // Names the new instance after the pool key instead of its asset name.
                 o.name = name;
                 callback(o);
                 return;
             });
        }
    }

    public void PushObj(string name,GameObject obj)
    {
        if (poolRoot == null)
        {
            poolRoot = new GameObject("Pool");
        }
        if (!poolDic.ContainsKey(name))
        {
            poolDic.Add(name, new PoolData(name, poolRoot));
        }
        poolDic[name].PushObj(obj);
    }

    public void Clear()
    {
        // Drops only the references; a later GetObj or PushObj creates a new Pool root.
        poolDic.Clear();
        poolRoot = null;
    }
}
