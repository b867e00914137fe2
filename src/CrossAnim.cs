using DG.Tweening;
using UnityEngine;

public class CrossAnim : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Pops the cross up to full scale with a slight overshoot.
        transform.DOScale(1, 0.5f).SetEase(Ease.OutBack);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
