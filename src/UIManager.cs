using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;

//  层级枚举
public enum E_UILayer
{
    /// <summary>
    /// Order runs from back to front. Each value picks one of the four layer containers found under
    /// the canvas.
    /// </summary>
    Bot,
    Mid,
    Top,
    System
}

// UI管理器，用来管理显示面板的管理器
public class UIManager : BaseManager<UIManager>
{
    // 实际上就是父层级
    Transform bot;

    /// <summary>
    /// The Mid container. Panels under it draw above Bot.
    /// </summary>
    Transform mid;

    /// <summary>
    /// The Top container. Panels under it draw above Mid.
    /// </summary>
    Transform top;

    /// <summary>
    /// The System container. It is the frontmost layer.
    /// </summary>
    Transform system;

    // 记录好 固定的 Canvas 的定义
    public RectTransform canvas;
    // 一个面板缓存的集合，
    // 存储创建过的面板
    // key -> 面板名字
    // value -> 面板身上脚本
    public Dictionary<string, BasePanel> panelDic = new Dictionary<string, BasePanel>();
    // 构造函数 用来实例化Canvas 预设体，把它过场景不移除
    public UIManager()
    {
        // 获取到Canvas预设体对象
        GameObject obj = BaseManager<ResMgr>.Instence.Load<GameObject>("UI/Canvas");
        //把他过场景不移除
        GameObject.DontDestroyOnLoad(obj);

        //获取到固定的 canvas 对象
        canvas = obj.transform as RectTransform;

        // 把下面四个层级容器对象找到，并记录下来
        // 获取四个层级父对象
        bot = canvas.Find("Bot");
        // Each name must match a child of the Canvas prefab. Find returns null for a missing
        // child, and a panel on that layer would then be parented to null.
        mid = canvas.Find("Mid");
        top = canvas.Find("Top");
        system = canvas.Find("System");

        //把事件系统预设体对象过场景不移除
        obj = BaseManager<ResMgr>.Instence.Load<GameObject>("UI/EventSystem");
        // The EventSystem is loaded once and kept across scenes, so UI input keeps working after a
        // scene load.
        GameObject.DontDestroyOnLoad(obj);
    }

    // 显示面板，对外提供给外部使用的对象添加
    // T -> 希望显示的面板类型
    // 1. 传入名字，从Resources 中 根据面板名加载对应的预设体
    // 2. 得到预设体上身上的脚本
    // 3. 把脚本放到字典中存储
    // 4. 设置父对象，显示面板
    // 泛型约束 -> T 必须继承 BasePanel
    public void ShowPanel<T>(UnityAction<T> callback = null) where T : BasePanel
    {
        //获取面板名称
        string panelName = typeof(T).Name;
        //如果这个面板预设体已经在显示集合中则不用处理。
        if (panelDic.ContainsKey(panelName))
        {
            //实现当打开100次的时候 ，调用了100次的回调函数
            panelDic[panelName].ShowMe();
            // An already cached panel is shown again, and the callback runs on every call, not
            // only on the first creation.
            if (callback != null)
            {
                callback(panelDic[panelName] as T);
            }

            return;
        }

        //如果现在不存在则 需要创建面板 ，并添加到 显示面板集合之中
        BaseManager<ResMgr>.Instence.LoadAsync<GameObject>("UI/Panel/" + panelName, (obj) =>
        {
            // A second call made while the first load ran: the copy goes, and the cached panel is
            // shown again as for any later call.
            if (panelDic.ContainsKey(panelName))
            {
                GameObject.Destroy(obj);
                ShowPanel<T>(callback);
                return;
            }
            //把他作为Canvas的子对象
            //找到父对象 根据 层级枚举 确定层级
            T panel = obj.GetComponent<T>();

            //得到当前面板预设体对象的父容器
            Transform father = bot;

            // Layers other than Mid, Top and System, including Bot, fall back to the bot
            // container.
            switch (panel.layer)
            {
                case E_UILayer.Mid:
                    father = mid;
                    break;

                case E_UILayer.Top:
                    father = top;
                    break;

                case E_UILayer.System:
                    father = system;
                    break;
            }
            //设置父对象
            obj.transform.SetParent(father);
            // Zero offsets stretch the panel to fill its parent layer, assuming the prefab anchors
            // stretch. Scale is reset to one after reparenting.
            obj.transform.localPosition = Vector3.zero;
            //把Transform转RectTransform类型，不然Transform不是RectTransform类型不能设置他的偏移量
            obj.transform.localScale = Vector3.one;
            (obj.transform as RectTransform).offsetMax = Vector2.zero;
            (obj.transform as RectTransform).offsetMin = Vector2.zero;
            //创建Panel脚本来添加到字典中
            //记录到集合中
            panel.ShowMe();
            // The panel is cached only after the asynchronous load finishes. Until then GetPanel
            // returns null for it.
            panelDic.Add(panelName, panel);
            if (callback != null)
                callback(panel);
        });
    }

    //隐藏面板
    public void HidePanel<T>() where T : BasePanel
    {
        string panelName = typeof(T).Name;

        if (panelDic.ContainsKey(panelName))
        {
            // The panel is destroyed and removed from the cache only when HideMe invokes this
            // callback, so it stays cached while it hides.
            panelDic[panelName].HideMe(() =>
            {
                // Hidden twice while it faded: the end of the first fade has already removed it.
                if (!panelDic.ContainsKey(panelName))
                    return;
                GameObject.Destroy(panelDic[panelName].gameObject);
                panelDic.Remove(panelName);
            });
        }
    }

    //根据名字获取面板的脚本
    public T GetPanel<T>() where T : BasePanel
    {
        string panelName = typeof(T).Name;

        if (panelDic.ContainsKey(panelName))
            return panelDic[panelName] as T;
        // Null means the panel was never shown or has already been hidden and removed.
        return null;
    }

    public Transform GetLayerFather(E_UILayer layer)
    {
        switch (layer)
        {
            case E_UILayer.Bot:
                return bot;

            case E_UILayer.Mid:
                return mid;

            case E_UILayer.Top:
                return top;

            case E_UILayer.System:
                return system;
        }
        // This point is reached only for a value outside the four defined layers.
        return null;
    }

    //为控件添加自定义事件
    //为控件添加事件监听，用来添加面板身上自定义控件的事件监听
    public static void AddCustomEventListener(UIBehaviour control, EventTriggerType type, UnityAction<BaseEventData> callback)
    {
        // An existing EventTrigger is reused, so repeated calls add more entries to the same
        // component instead of adding more components.
        EventTrigger eventTrigger = control.GetComponent<EventTrigger>();

        if (eventTrigger == null)
        {
            //给当前控件对象添加EventTrigger 组件，用来处理事件
            eventTrigger = control.gameObject.AddComponent<EventTrigger>();
        }

        //添加事件的监听
        //声明一个 trigger的事件类型
        EventTrigger.Entry trigger = new EventTrigger.Entry();
        //设置响应类型
        trigger.eventID = type;
        //设置响应函数
        trigger.callback.AddListener(callback);
        //向对象中添加响应
        eventTrigger.triggers.Add(trigger);
    }
}
