/*
 * Builds one LevelSelBtn per level, numbered from 1, by cloning the btn_Level template into the
 * scroll view. Levels up to newPassLevelID get a checkmark, and levels beyond the next one get a
 * lock. Clicking an open level loads GameScene, hides the start and selection panels, and loads
 * that level once GamePanel is shown. Clicking a locked level starts a rewarded video whose
 * callback sets newPassLevelID to that level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 关卡选择界面
/// </summary>
public class LevelSelPanel : BasePanel
{
    GameObject btn;
    int userNewPassLevel;
    List<LevelSelBtn> levelSelBtnList;
    public override void Init()
    {
        //等级按钮预设体路径
        btn = transform.Find("btn_Level").gameObject;

        for (int i = 1; i <= BaseManager<GameDataMgr>.Instence.LevelInfos.Count; i++)
        {
            //生成关卡选择格子
            LevelSelBtn lsb = GameObject.Instantiate(btn, GetControl<ScrollRect>("ScrollView").content).AddComponent<LevelSelBtn>();
            // Example: with newPassLevelID 3, levels 1 to 3 get checkmarks, level 4 is open, and
            // levels from 5 up are locked.
            lsb.SetInfo(i, i <= BaseManager<GameDataMgr>.Instence.userData.newPassLevelID, i > (BaseManager<GameDataMgr>.Instence.userData.newPassLevelID + 1));
            //存储按钮回调
            lsb.AddBtnEvent(OnLevelBtnClick);
        }
    }

    protected override void BtnOnClick(string btnName)
    {
        base.BtnOnClick(btnName);

        if (btnName == "btn_Close")
        {
            BaseManager<UIManager>.Instence.HidePanel<LevelSelPanel>();
        }
    }

    void OnLevelBtnClick(int btnId)
    {
        // Same threshold as the lock icon: only levels up to one past the last passed level load
        // directly.
        if (btnId > (BaseManager<GameDataMgr>.Instence.userData.newPassLevelID + 1))
        {
            Debug.Log("未解锁");
            AdMander.Instance.ShowReward("LevelBtnCallBack", nameof(LevelSelPanel), gameObject, btnId.ToString());
        }
        else
        {
            //加载游戏场景
            BaseManager<ScenesMgr>.Instence.LoadSceneAsync("GameScene", () =>
            {
                BaseManager<UIManager>.Instence.HidePanel<BeginPanel>();
                BaseManager<UIManager>.Instence.HidePanel<LevelSelPanel>();
                //显示游戏界面
                BaseManager<UIManager>.Instence.ShowPanel<GamePanel>(obj =>
                {
                    // btnId is captured by both lambdas and used only after the scene and the
                    // panel have finished loading.
                    BaseManager<LevelMgr>.Instence.LoadLevel(btnId);
                });
            });
        }
    }

    public void LevelBtnCallBack(string btnId)
    {
        //记录最新解锁的关卡
        BaseManager<GameDataMgr>.Instence.userData.newPassLevelID = int.Parse(btnId);
    }
}
