/*
 * Handles the start screen's buttons. Start loads GameScene asynchronously; once it has loaded,
 * this panel is hidden, GamePanel is shown, and when GamePanel is ready the next unplayed level is
 * loaded. The other two buttons open the level or color selection panels, and each action reports
 * a click name through AdMander.BtnClick.
 */
using UnityEngine;

/// <summary>
/// 起始页面
/// </summary>
public class BeginPanel : BasePanel
{
    public override void Init()
    {

    }

    protected override void BtnOnClick(string btnName)
    {
        base.BtnOnClick(btnName);

        switch (btnName)
        {
            case "btn_Start":

                BaseManager<ScenesMgr>.Instence.LoadSceneAsync("GameScene", () =>
                {
                    AdMander.Instance.BtnClick("GameStart");
                    BaseManager<UIManager>.Instence.HidePanel<BeginPanel>();
                    //显示游戏界面
                    BaseManager<UIManager>.Instence.ShowPanel<GamePanel>(obj =>
                    {
                        //打开关卡
                        //玩家游玩的关卡最多到最大关卡，如果玩到最大关卡，则一直游玩最大关卡直到更新为止
                        int levelId;
                        //游玩的关卡数超过了最大关卡，则游玩最后一关
                        if (BaseManager<GameDataMgr>.Instence.userData.newPassLevelID + 1 > BaseManager<GameDataMgr>.Instence.LevelInfos.Count)
                        {
                            // Example: with 10 levels and newPassLevelID 10, 11 > 10, so level 10
                            // is replayed; with newPassLevelID 4 the else branch loads level 5.
                            levelId = BaseManager<GameDataMgr>.Instence.userData.newPassLevelID;
                        }
                        else //游玩的关卡数没有超过最大关卡，则游玩新关卡
                        {
                            levelId = BaseManager<GameDataMgr>.Instence.userData.newPassLevelID + 1;
                        }
                        // Runs inside ShowPanel's callback, so the level loads only after
                        // GamePanel exists.
                        BaseManager<LevelMgr>.Instence.LoadLevel(levelId);
                    });
                });

                break;

            case "btn_LevelSelect":
                BaseManager<UIManager>.Instence.ShowPanel<LevelSelPanel>();
                AdMander.Instance.BtnClick("LevelSelect");
                break;
            case "btn_CooseColor":
                BaseManager<UIManager>.Instence.ShowPanel<ColorSelPanel>();
                AdMander.Instance.BtnClick("ColorSelect");
                break;
        }
    }
}
