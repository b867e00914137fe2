/*
 * One color choice in the color selection list. Awake finds its child objects and wires the click.
 * Init stores the color data and the callback, loads the preview sprite from LineColorImage/
 * asynchronously, and refreshes the state. UpdateInfo shows the ad icon and get text while the
 * color is locked, and the checkmark while it is the selected color. A click reports the color id
 * to the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 笔色选择按钮
/// </summary>
public class SelColorBtn : MonoBehaviour
{
    LineColorInfo lineColorInfo;

    Image img_ColorImg;

    GameObject img_AdIcon;

    GameObject img_Checkmart;

    GameObject txt_GetText;

    UnityAction<int> btnClickAction;

    void Awake()
    {
        img_ColorImg = transform.Find("img_ColorImg").GetComponent<Image>();
        img_AdIcon = transform.Find("img_AdIcon").gameObject;
        txt_GetText = transform.Find("txt_GetText").gameObject;
        img_Checkmart = transform.Find("img_Checkmart").gameObject;
        GetComponent<Button>().onClick.AddListener(OnBtnClick);
    }

    //设置按钮信息
    public void Init(LineColorInfo colorInfo, UnityAction<int> action)
    {
        lineColorInfo = colorInfo;
        btnClickAction = action;

        //加载颜色预览图显示在按钮上
        BaseManager<ResMgr>.Instence.LoadAsync<Sprite>("LineColorImage/" + lineColorInfo.imgName, (sprite) =>
        {
            //设置颜色预览图
            img_ColorImg.sprite = sprite;                                    
        });                   

        //更新Info
        UpdateInfo();
    }

    /// <summary>
    /// Reads the saved user data on each call, so it reflects unlocks and selections made after
    /// Init.
    /// </summary>
    public void UpdateInfo()
    {
        //判断是否解锁
        bool isUnlock = BaseManager<GameDataMgr>.Instence.userData.unlockColorID.Contains(lineColorInfo.colorId);

        img_AdIcon.SetActive(!isUnlock);
        txt_GetText.SetActive(!isUnlock);

        //判断是否选择
        img_Checkmart.SetActive(BaseManager<GameDataMgr>.Instence.userData.nowSelColorID == lineColorInfo.colorId);
    }

    void OnBtnClick()
    {
        btnClickAction?.Invoke(lineColorInfo.colorId);
    }
}
