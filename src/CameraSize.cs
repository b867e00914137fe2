using UnityEngine;

public class CameraSize : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Keeps the width designed for 9:16 (0.5625). Example: size 5 on 1080x2340 (0.4615)
        // becomes 5*0.5625/0.4615 ≈ 6.09.
        Camera.main.orthographicSize = (Camera.main.orthographicSize * 0.5625f) / ((float)Screen.width/Screen.height);
    }
}
