/*
 * Victory panel that shows the current level's win text. Next Level hides it and loads the
 * following level, wrapping back to level 1 after the last.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡胜利界面
/// </summary>
public class LevelPassPanel : BasePanel
{
    public override void Init()
    {
        // The ?. operator leaves the text null when no level info is set.
        GetControl<Text>("txt_LevelPassText").text = BaseManager<LevelMgr>.Instence.NowLevelInfo?.winText;
    }

    protected override void BtnOnClick(string btnName)
    {
        base.BtnOnClick(btnName);
        switch (btnName)
        {
            case "btn_NextLevel":
                BaseManager<UIManager>.Instence.HidePanel<LevelPassPanel>();
                //加载下一关
                int nextLevelId = BaseManager<LevelMgr>.Instence.NowLevelInfo.id + 1;
                // Example: with 12 levels, finishing level 12 gives 13 > 12, so level 1 loads.
                if (nextLevelId > BaseManager<GameDataMgr>.Instence.LevelInfos.Count)
                {
                    //重载第一关
                    nextLevelId = 1;
                }
                BaseManager<LevelMgr>.Instence.LoadLevel(nextLevelId);
                break;

        }
    }
}
