/*
 * Base for UI panels. In Awake it gathers seven kinds of child controls into a table keyed by
 * GameObject name and wires button, toggle and slider events to empty virtual handlers that
 * subclasses override; Init follows in Start. Showing and hiding fade the CanvasGroup alpha in
 * coroutines, and HideMe keeps a callback that runs when the fade-out ends, or at once if fading
 * is off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public abstract class BasePanel : MonoBehaviour
{
    /// <summary>
    /// One name can map to several controls, such as an Image and a Button on the same object,
    /// which GetControl tells apart by type.
    /// </summary>
    private Dictionary<string, List<UIBehaviour>> controlDic = new Dictionary<string, List<UIBehaviour>>();

    private CanvasGroup canvasGroup;
    public bool isFade = true;
    public float alphaSpeed = 10;
    public E_UILayer layer;
    private UnityAction hideCallBack = null;
    public abstract void Init();

    protected virtual void Awake()
    {
        // Both fade coroutines drive this component's alpha, so one is added when the panel has
        // none.
        canvasGroup = GetComponent<CanvasGroup>();
        if (canvasGroup==null)
        {
            canvasGroup=this.gameObject.AddComponent<CanvasGroup>();
        }
        // Only children present at Awake are registered, so controls added later get no listeners
        // and no table entry.
        FindChildControl<Text>();
        FindChildControl<Image>();
        FindChildControl<Button>();
        FindChildControl<Toggle>();
        FindChildControl<Slider>();
        FindChildControl<ScrollRect>();
        FindChildControl<InputField>();
    }

    protected virtual void Start()
    {
        Init();
    }

    public virtual void ShowMe()
    {
        if (isFade)
        {
            StartCoroutine(FadeToShow());
        }
    }

    public virtual void HideMe(UnityAction callBack)
    {
        // Kept in a field so FadeToClose can call it after the last frame; a second HideMe before
        // then replaces it.
        hideCallBack = callBack;
        if (isFade)
        {
            StartCoroutine(FadeToClose());
        }
        else
        {
            hideCallBack?.Invoke();
        }
    }

    IEnumerator FadeToShow()
    {
        canvasGroup.alpha = 0;
        // Example: alphaSpeed 10 at 60 frames per second adds about 0.17 per frame, so the fade
        // lasts about six frames; the line after the loop clamps any overshoot to exactly 1.
        while (canvasGroup.alpha < 1)
        {
            canvasGroup.alpha += alphaSpeed * Time.deltaTime;
            yield return null;
        }
        canvasGroup.alpha = 1;
    }

    IEnumerator FadeToClose()
    {
        canvasGroup.alpha = 1;
        while (canvasGroup.alpha > 0)
        {
            canvasGroup.alpha -= alphaSpeed * Time.deltaTime;
            yield return null;
        }
        canvasGroup.alpha = 0;
        hideCallBack?.Invoke();
    }

    protected virtual void BtnOnClick(string btnName)
    {

    }
    protected virtual void ToggelOnChange(string toggleName, bool value)
    {

    }
    protected virtual void SliderOnChange(string sliderName, float value)
    {

    }


    /// <summary>
    /// Returns the first control under that name that is a T, or null when the name is absent or
    /// none matches.
    /// </summary>
    protected T GetControl<T>(string name) where T : UIBehaviour
    {
        if (controlDic.ContainsKey(name))
        {
            for (int i = 0; i < controlDic[name].Count; i++)
            {
                if (controlDic[name][i] is T)
                {
                    return controlDic[name][i] as T;
                }
            }
        }
        return null;
    }

    private void FindChildControl<T>() where T : UIBehaviour
    {
        T[] controls = this.GetComponentsInChildren<T>();
        for (int i = 0; i < controls.Length; i++)
        {
            // Captured by the listener lambdas below, so handlers receive the GameObject name
            // rather than the control.
            string ctrlName = controls[i].gameObject.name;
            if (controlDic.ContainsKey(ctrlName))
            {
                controlDic[ctrlName].Add(controls[i]);
            }
            else
            {
                controlDic.Add(ctrlName, new List<UIBehaviour>() { controls[i] });
            }

            if (controls[i] is Button)
            {
                (controls[i] as Button).onClick.AddListener(() => { BtnOnClick(ctrlName); });
            }
            if (controls[i] as Toggle)
            {
                (controls[i] as Toggle).onValueChanged.AddListener((value) => { ToggelOnChange(ctrlName, value); });
            }
            if (controls[i] as Slider)
            {
                (controls[i] as Slider).onValueChanged.AddListener((value) => { SliderOnChange(ctrlName, value); });
            }
        }
    }
}
