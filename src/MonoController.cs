/*
 * Calls every function registered through AddUpdateFunc once per frame from its own Update, giving
 * plain classes per-frame calls.
 */
using UnityEngine;
using UnityEngine.Events;

public class MonoController : MonoBehaviour
{
    private event UnityAction updateEvent;
    private void Update()
    {
        if (updateEvent != null)
        {
            updateEvent();
        }
    }
    public void AddUpdateFunc(UnityAction func)
    {
        updateEvent += func;
    }
    public void RemoveUpdateFunc(UnityAction func)
    {
        updateEvent -= func;
    }
}
