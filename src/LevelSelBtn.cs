/*
 * One level button in the selection list. Awake finds its label, checkmark and lock children and
 * wires the Button click, SetInfo fills them in, and a click passes the stored level id to the
 * callback set through AddBtnEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 选择关卡按钮
/// </summary>
public class LevelSelBtn : MonoBehaviour
{
    Text txt_LevelID;
    Image img_Checkmark;
    Image img_Lock;
    int levelId;

    UnityAction<int> btnAction;

    void Awake()
    {
        txt_LevelID = transform.Find("txt_LevelID").GetComponent<Text>();
        img_Checkmark = transform.Find("img_Checkmark").GetComponent<Image>();
        img_Lock = transform.Find("img_Lock").GetComponent<Image>();
        GetComponent<Button>().onClick.AddListener(OnBtnClick);
    }

    //设置按钮信息
    public void SetInfo(int LevelID, bool isCheckmark, bool isLocked)
    {
        levelId = LevelID;
        txt_LevelID.text = LevelID.ToString();
        img_Checkmark.gameObject.SetActive(isCheckmark);
        img_Lock.gameObject.SetActive(isLocked);
    }

    //存储按键回调
    public void AddBtnEvent(UnityAction<int> action)
    {
        // Replaces any earlier callback; only one is kept.
        btnAction = action;
    }

    void OnBtnClick()
    {
        //调用按键回调-SelLevelPanel：OnLevelBtnClick
        btnAction?.Invoke(levelId);
    }
}
