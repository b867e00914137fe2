// Stand-in for Unity's Android bridge and for the Android activity that hosts the game
// (com.unity3d.player.UnityPlayer.currentActivity). Every call is printed as "activity: Method(args)".
// ShowReward stands for a rewarded video watched to its end: on the next frame the activity sends
// RewardCallBack with the same string to the object named by GetName, as UnitySendMessage does.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public virtual void Call(string methodName, params object[] args)
        {
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private static readonly AndroidJavaObject currentActivity = new Activity();

        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)currentActivity;
        }
    }

    internal class Activity : AndroidJavaObject
    {
        private string callbackObject;

        public override void Call(string methodName, params object[] args)
        {
            Debug.Log(string.Format("activity: {0}({1})", methodName, string.Join(", ", args)));
            if (methodName == "GetName")
            {
                callbackObject = (string)args[0];
            }
            else if (methodName == "ShowReward")
            {
                PlayerLoop.Later(() =>
                {
                    GameObject target = GameObject.Find(callbackObject);
                    if (target == null)
                    {
                        Debug.Log(string.Format("SendMessage: object {0} not found!", callbackObject));
                        return;
                    }
                    target.SendMessage("RewardCallBack", args[0]);
                });
            }
        }
    }
}
