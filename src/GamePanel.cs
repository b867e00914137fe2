/*
 * In-game HUD. It shows energy out of 20 with a refill countdown, refreshed each time EventCenter
 * raises COUNT_TIME_UPDATE, and shows the current level's number and text when UpdateNowLevel is
 * called. Its buttons return to BeginScene (clearing the level after the scene loads), reload the
 * level, open the energy panel, or play a rewarded video whose callback opens GetTipPanel. The
 * listener added in Init is removed in OnDestroy.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 游戏进行中界面
/// </summary>
public class GamePanel : BasePanel
{
    /// <summary>
    /// Init calls the handler once with null, so the display is correct before the first event
    /// arrives.
    /// </summary>
    public override void Init()
    {
        //添加个监听
        BaseManager<EventCenter>.Instence.AddEventListener("COUNT_TIME_UPDATE", UpdateEnergyAndTime);
        //显示体力信息
        UpdateEnergyAndTime(null);
    }

    protected override void BtnOnClick(string btnName)
    {
        base.BtnOnClick(btnName);

        switch (btnName)
        {
            case "btn_Home":
                BaseManager<ScenesMgr>.Instence.LoadSceneAsync("BeginScene", () =>
                {
                    //切换到开始游戏页面
                    BaseManager<UIManager>.Instence.HidePanel<GamePanel>();

                    BaseManager<LevelMgr>.Instence.ClearLevel();
                });
                break;

            case "btn_Restart":
                //重新加载关卡
                BaseManager<LevelMgr>.Instence.ReloadLevel();
                break;

            case "btn_GetTip":
                Debug.Log("看视频");
                AdMander.Instance.ShowReward("GetTipVideoCallBack", nameof(GamePanel), gameObject);
                break;

            case "btn_AddEnergy":
                BaseManager<UIManager>.Instence.ShowPanel<AddEnergyPanel>();
                break;
        }
    }

    #region 体力及其倒计时显示

    private void UpdateEnergyAndTime(object obj)
    {
        int energyValue = BaseManager<GameDataMgr>.Instence.userData.energyValue;
        //更新体力显示
        GetControl<Text>("txt_Energy").text = string.Format("{0}/{1}", energyValue, 20);

        //如果体力为满就隐藏倒计时
        if (energyValue >= 20)
        {
            // At 20 or more energy the countdown is hidden and no time is formatted.
            GetControl<Text>("txt_CountTime").gameObject.SetActive(false);
            return;
        }
        else
        {
            GetControl<Text>("txt_CountTime").gameObject.SetActive(true);
        }

        //剩余时间
        int countTime = BaseManager<GameDataMgr>.Instence.CountEnergyTime;
        //剩余分钟数
        int countMins = countTime / 60;
        //剩余秒数
        int countSeconds = countTime % 60;
        //拼接时间字符
        string countTimeStr = string.Format("{0}:{1}", (countMins < 10 ? ("0" + countMins.ToString()) : countMins.ToString()), (countSeconds < 10 ? ("0" + countSeconds.ToString()) : countSeconds.ToString()));
        // Example: CountEnergyTime 125 gives 2 minutes and 5 seconds, each padded to two digits,
        // shown as 02:05; 600 gives 10:00.
        GetControl<Text>("txt_CountTime").text = countTimeStr;
    }

    private void OnDestroy()
    {
        // Removing the same method group stops the event from calling a destroyed panel.
        BaseManager<EventCenter>.Instence.RemoveEventListener("COUNT_TIME_UPDATE", UpdateEnergyAndTime);
    }
    #endregion

    //创建关卡成功后把关卡信息设置到UI上
    public void UpdateNowLevel()
    {
        // Reads LevelMgr.NowLevelInfo, so this runs only after a level has been created.
        GetControl<Text>("txt_NowLevel").text = "关卡：" + BaseManager<LevelMgr>.Instence.NowLevelInfo.id.ToString();
        GetControl<Text>("txt_LevelText").text = BaseManager<LevelMgr>.Instence.NowLevelInfo.levelText;
    }

    //关卡视频播放完成的回调
    public void GetTipVideoCallBack()
    {
        BaseManager<UIManager>.Instence.ShowPanel<GetTipPanel>();
    }
}
