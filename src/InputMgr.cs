/*
 * Polls W, A, S and D each frame through MonoMgr's update hook and broadcasts key-down and key-up
 * events with the KeyCode as payload.
 */
using UnityEngine;

public class InputMgr : BaseManager<InputMgr>
{
    private bool isStart = false;
    public InputMgr()
    {
        BaseManager<MonoMgr>.Instence.AddUpdateFunc(OnUpdate);
    }

    /// <summary>
    /// Polling stays off until this is called with true; false stops the events while the update
    /// hook stays registered.
    /// </summary>
    public void SetCheck(bool isStart)
    {
        this.isStart = isStart;
    }

    private void CheckKeyCode(KeyCode key)
    {
        if (Input.GetKeyDown(key))
        {
            BaseManager<EventCenter>.Instence.SendMessage("GET_KEY_DOWN", key);
        }
        if (Input.GetKeyUp(key))
        {
            BaseManager<EventCenter>.Instence.SendMessage("GET_KEY_UP", key);
        }
    }

    private void OnUpdate()
    {
        if (!isStart)
        {
            return;
        }
        CheckKeyCode(KeyCode.W);
        CheckKeyCode(KeyCode.A);
        CheckKeyCode(KeyCode.S);
        CheckKeyCode(KeyCode.D);
    }
}
