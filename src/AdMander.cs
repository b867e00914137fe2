/*
 * Bridges the game to the Android activity through Unity's JNI wrappers. Each outgoing request
 * looks up UnityPlayer.currentActivity and calls a Java method by name. Results come back through
 * the public one-string CallBack methods on this GameObject. Rewarded video is a round trip:
 * ShowReward remembers the target and packs its instance ID, method and component name into one
 * comma-separated string, and RewardCallBack unpacks the string it receives and invokes that
 * method by reflection. Platform and privacy-policy changes use the same request-and-callback
 * pattern and keep their results in static members.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdMander : MonoBehaviour
{
    public static AdMander Instance = null;

    /// <summary>
    /// Targets waiting for a reward callback. Each ShowReward adds one entry and each matched
    /// RewardCallBack removes one, so a target passed twice stays listed until two callbacks
    /// arrive.
    /// </summary>
    private List<GameObject> objects = new List<GameObject>();

    public static System.Action<string> platformChangeAction = null;

    public static string PAURL = "http://baidu.com";

    /// <summary>
    /// The first instance to wake becomes Instance and survives scene loads; any later copy
    /// destroys its own GameObject.
    /// </summary>
    void Awake()
    {
        //单例模式
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        //初始化 
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            // Passes this GameObject's name to the activity's GetName method, since messages from
            // Android to Unity are addressed by GameObject name.
            jo.Call("GetName", gameObject.name);
        }
    }

    public void BtnClick(string ADname)
    {
        print($"------点击按钮: {ADname}------");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("BtnClick", ADname);
        }
    }

    /// <summary>
    /// 展示奖励视频
    /// </summary>
    /// <param name="functionName">奖励视频观看成功后的执行方法</param>
    /// <param name="className">奖励视频观看成功后执行方法的脚本</param>
    public void ShowReward(string functionName, string className, GameObject target, string param = null)
    {
        print($"----观看奖励视频----");
        objects.Add(target);
        //instanceID,方法名,脚本类名
        string objectName = $"{target.GetInstanceID().ToString()},{functionName},{className}";
        if (!string.IsNullOrEmpty(param))
        {
            objectName += $",{param}";
        }
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("ShowReward", objectName);
        }
    }

    public void RewardCallBack(string objectName)
    {
        // Only exactly four parts yield a parameter. Three parts call the no-argument method, and
        // a param containing commas produces five or more parts, so it is dropped.
        string[] strArray = objectName.Split(',');
        string param = null;
        if (strArray.Length == 4)
        {
            param = strArray[3];
        }
        print($"----视频奖励回调{strArray[1]}----");
        Component obj = null;
        foreach (var item in objects)
        {
            if (item.GetInstanceID() == int.Parse(strArray[0]))
            {
                // GetComponent with a string finds the component by its type name, so className
                // must match the script's class name.
                obj = item.GetComponent(strArray[2]);
                break;
            }
        }
        if (obj == null)
        {
            print($"Cant find GameObject with instanceID: {strArray[0]}");
            return;
        }
        objects.Remove(obj.gameObject);
        System.Reflection.MethodInfo method = null;
        //没有额外参数
        if (string.IsNullOrEmpty(param))
        {
            // GetMethod finds only public methods. This branch needs a public parameterless
            // method, and the other branch needs one that takes a single string.
            method = obj.GetType().GetMethod(strArray[1]);
            object[] args = new object[] { };
            method.Invoke(obj, args);
        }
        else
        {
            method = obj.GetType().GetMethod(strArray[1], new System.Type[] { typeof(string) });
            object[] args = new object[] { param };
            method.Invoke(obj, args);
        }

    }

    public void ChangePlatform()
    {
        print($"----切换平台----");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("ChangePlatform");
        }
    }

    public void PlatformChangeCallBack(string platform)
    {
        print($"----切换平台至：{platform}----");
        // With no subscriber, the platform string is only logged.
        platformChangeAction?.Invoke(platform);
    }

    /// <summary>
    /// 获取隐私协议网址
    /// </summary>
    public void ChangePA()
    {
        print($"----切换隐私协议----");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("ChangePA");
        }
    }

    public void PAChangeCallBack(string url)
    {
        // Stored in the static field, so PA opens the most recent URL received, or the initial
        // value until a callback arrives.
        PAURL = url;
    }

    public void PA()
    {
        Application.OpenURL(PAURL);
    }
}
