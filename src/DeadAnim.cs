/*
 * Supplies a public method that destroys this component's GameObject at the end of the current
 * frame.
 */
using UnityEngine;

public class DeadAnim : MonoBehaviour
{
    public void DestoryObj()
    {
        Destroy(gameObject);
    }
}
