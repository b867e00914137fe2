/*
 * Pulses this object's scale without end: it shrinks to 0.8 and grows back to 1 in a loop. The
 * coroutine is stopped when the object is destroyed.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIAnim : MonoBehaviour
{
    private Coroutine coro;
    // Start is called before the first frame update
    void Start()
    {
        coro = StartCoroutine(StartAnimCoro());
    }

    private IEnumerator StartAnimCoro()
    {
        while(true)
        {
            transform.DOScale(0.8f, 0.6f).SetEase(Ease.OutSine);
            // Waiting 0.65 seconds against a 0.6-second tween leaves a 0.05-second gap, so each
            // tween finishes before the next one starts.
            yield return new WaitForSeconds(0.65f);
            transform.DOScale(1.0f, 0.6f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(0.65f);
        }
    }

    private void OnDestroy()
    {
        StopCoroutine(coro);
    }
}
