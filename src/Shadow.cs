using UnityEngine;

public class Shadow : MonoBehaviour
{
    public GameObject target;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the target on x only; y and z stay fixed.
        Vector3 position = transform.position;
        position.x = target.transform.position.x;
        transform.position = position;
    }
}
