/*
 * Builds one SelColorBtn for each entry in GameDataMgr.LineColorInfos by cloning the btn_SelColor
 * template into the scroll view, and each button reports clicks back here with its color id. An
 * unlocked color is applied at once. A locked color first goes through a rewarded video, whose
 * callback unlocks it, saves, then applies it. Applying a color stores it as the selection,
 * recolors DrawPanel and refreshes the lock and check marks on the buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 画笔颜色选择面板
/// </summary>
public class ColorSelPanel : BasePanel
{
    GameObject btn;

    List<SelColorBtn> btnsLst;

    public override void Init()
    {
        //等级按钮预设体路径
        btn = transform.Find("btn_SelColor").gameObject;
        btnsLst = new List<SelColorBtn>();
        //根据 数据中心的数据生成 ScrollView 中的元素
        foreach (var item in BaseManager<GameDataMgr>.Instence.LineColorInfos)
        {
            //生成元素
            SelColorBtn selColorBtn = GameObject.Instantiate(btn, GetControl<ScrollRect>("ScrollView").content).AddComponent<SelColorBtn>();
            //初始化按钮信息
            selColorBtn.Init(item, OnSelColorBtnClick);
            // Kept so that UpdateInfo can refresh every button after the selection or the unlock
            // set changes.
            btnsLst.Add(selColorBtn);
        }
    }

    protected override void BtnOnClick(string btnName)
    {
        base.BtnOnClick(btnName);

        switch (btnName)
        {
            case "btn_Close":
                BaseManager<UIManager>.Instence.HidePanel<ColorSelPanel>();
                break;
        }
    }

    // 颜色选择按钮点击事件
    public void OnSelColorBtnClick(int colorId)
    {
        print(colorId);
        if (BaseManager<GameDataMgr>.Instence.userData.unlockColorID.Contains(colorId))
        {
            // 切换颜色
            ChangeLineColor(colorId);
            //更新Info
            UpdateInfo();
        }
        else
        {
            Debug.Log("看视频");
            // The color id is passed as a string argument and is parsed back in
            // WatchVideoCallBack.
            AdMander.Instance.ShowReward("WatchVideoCallBack", nameof(ColorSelPanel), gameObject, colorId.ToString());
        }
    }

    public void WatchVideoCallBack(string colorID)
    {
        //解锁颜色
        BaseManager<GameDataMgr>.Instence.userData.unlockColorID.Add(int.Parse(colorID));
        //重新保存存档
        BaseManager<GameDataMgr>.Instence.SaveUserData();
        // 切换颜色
        ChangeLineColor(int.Parse(colorID));

        //更新Info
        UpdateInfo();
    }

    /// <summary>
    /// GetPanel returns null when DrawPanel is not in the panel cache, so DrawPanel has to be open
    /// when this runs.
    /// </summary>
    private void ChangeLineColor(int colorId)
    {
        //记录使用的颜色
        BaseManager<GameDataMgr>.Instence.userData.nowSelColorID = colorId;
        //修改绘图面板的颜色
        BaseManager<UIManager>.Instence.GetPanel<DrawPanel>().ChangeLineColor((E_LineColor)colorId);
    }

    private void UpdateInfo()
    {
        foreach (var item in btnsLst)
        {
            item.UpdateInfo();
        }
    }
}
