/*
 * Instance creates a GameObject named after T, keeps it across scene loads and adds T to it
 * whenever no instance is stored or the stored one was destroyed.
 */
using UnityEngine;

public class SingletonMonoAuto<T> :MonoBehaviour where T:MonoBehaviour
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject();
                go.name = typeof(T).ToString();
                DontDestroyOnLoad(go);
                instance = go.AddComponent<T>();
            }
            return instance;
        }
    }
}
