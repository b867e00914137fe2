using UnityEngine;

/// <summary>
/// Keeps its object alive across scene loads from its first frame.
/// </summary>
public class DontDestoryOnLoad : MonoBehaviour
{
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}

public class Main : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Caps frame rate at 60, then opens the begin and draw panels in that order.
        Application.targetFrameRate = 60;
        BaseManager<UIManager>.Instence.ShowPanel<BeginPanel>();
        BaseManager<UIManager>.Instence.ShowPanel<DrawPanel>();
    }
}
