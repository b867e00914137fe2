using UnityEngine;

public class RotateObj : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Set every frame so a constant clockwise spin of 40 degrees per second holds despite
        // collisions.
        GetComponent<Rigidbody2D>().angularVelocity = -40.0f;
    }
}
