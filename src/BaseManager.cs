/*
 * Keeps one shared instance per type T, exposed through Instence.
 */
using UnityEngine;

public class BaseManager<T> where T:new ()
{
    private static T instance=new T();
    public static T Instence
    {
        get
        {
            return instance;
        }
    }
}
