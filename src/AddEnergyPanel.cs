/*
 * Shows the energy refill panel. No hides it, and OK asks AdMander for a rewarded video; the
 * callback named WatchVideoCallBack then closes the panel, adds 20 energy and saves the user data.
 */
using UnityEngine;

/// <summary>
/// 补充体力界面
/// </summary>
public class AddEnergyPanel : BasePanel
{
    public override void Init()
    {

    }

    protected override void BtnOnClick(string btnName)
    {
        base.BtnOnClick(btnName);

        switch (btnName)
        {
            case "btn_No":
                BaseManager<UIManager>.Instence.HidePanel<AddEnergyPanel>();
                break;

            case "btn_OK":
                Debug.Log("看视频");
                // The string names WatchVideoCallBack below and is passed with this panel's
                // GameObject.
                AdMander.Instance.ShowReward("WatchVideoCallBack", nameof(AddEnergyPanel), gameObject);
                break;
        }
    }

    public void WatchVideoCallBack()
    {
        //关闭自己
        BaseManager<UIManager>.Instence.HidePanel<AddEnergyPanel>();
        //体力加20
        BaseManager<GameDataMgr>.Instence.userData.energyValue += 20;
        //重新保存存档
        BaseManager<GameDataMgr>.Instence.SaveUserData();
    }
}
