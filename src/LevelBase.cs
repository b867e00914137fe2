/*
 * Shared base for every level. In Start it gathers the level's EventObjectBase children, keyed by
 * GameObject name. OnPlayerDrawOver then starts a countdown coroutine and each object's physics
 * event. Subclasses answer CheckWin and CheckFailed by reading isTimeOver and looking objects up
 * with GetObject. They also override the collide and trigger hooks that EventObjectBase forwards.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class LevelBase : MonoBehaviour
{
    //关卡信息属性
    public LevelInfo LevelInfo { get { return levelInfo; } }

    //保存关卡信息
    protected LevelInfo levelInfo;
    /// <summary>
    /// 显示事件叉号
    /// </summary>
    public void ShowOverCross()
    {
        Transform cross = transform.Find("Cross");
        if (cross == null) return;
        cross.DOScale(1, 0.3f).SetEase(Ease.OutBack);
    }
    /// <summary>
    /// 通关皮肤显示对勾
    /// </summary>
    public void ShowPassTick()
    {
        Transform tick = transform.Find("Tick");
        if (tick == null) return; 
        tick.DOScale(1, 0.3f).SetEase(Ease.OutBack);
    }
    /// <summary>
    /// 初始化信息
    /// </summary>
    public void InitLevelInfo(LevelInfo levelInfo)
    {
        this.levelInfo = levelInfo;
    }

    /// <summary>
    /// 判断胜利
    /// </summary>
    public abstract bool CheckWin();
    /// <summary>
    /// 判断失败
    /// </summary>
    public abstract bool CheckFailed();

    protected bool isTimeOver;

    protected virtual void Start()
    {
        FindAllEventObject();
    }

    public virtual void OnPlayerDrawOver()
    {
        countTimeCoro = StartCoroutine(CountTime());
        foreach (var obj in eventObjDic)
        {
            obj.Value.StartEvent();
        }
    }

    protected Dictionary<string, EventObjectBase> eventObjDic = new Dictionary<string, EventObjectBase>();

    private Coroutine countTimeCoro;

    private IEnumerator CountTime()
    {
        // levelInfo must be set by InitLevelInfo before this runs. The loop makes waitTime + 1
        // one-second waits, so a waitTime of 3 sets isTimeOver after about 4 seconds. A negative
        // waitTime skips the loop and sets the flag at once, before OnPlayerDrawOver returns.
        for (int countTime = this.levelInfo.waitTime; countTime >= 0; countTime--)
        {
            yield return new WaitForSeconds(1);
        }
        isTimeOver = true;
    }

    public virtual void ObjectCollideEvent(GameObject selfObject,GameObject targetObject)
    {

    }

    public virtual void ObjectTriggerEvent(GameObject selfObject, GameObject targetObject)
    {

    }

    private void FindAllEventObject()
    {
        EventObjectBase[] eventObj = GetComponentsInChildren<EventObjectBase>();
        foreach(var item in eventObj)
        {
            // Dictionary.Add throws on a repeated key, so sibling event objects need distinct
            // names.
            eventObjDic.Add(item.gameObject.name, item);
        }
    }

    /// <summary>
    /// 通过名字获取关卡物体
    /// </summary>
    protected EventObjectBase GetObject(string objectName)
    {
        // Dead destroys the GameObject but leaves its entry here. Unity's overloaded == then
        // reports the destroyed component as null, which is how subclasses detect a dead
        // character.
        if (eventObjDic.ContainsKey(objectName))
        {
            return eventObjDic[objectName];
        }
        return null;
    }
}
