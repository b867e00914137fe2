/*
 * Shows a hint image for the current level. The sprite loads asynchronously from TipImage/ plus
 * the level's tipImageName and is set on img_TipImg when ready; OK hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 获取提示界面
/// </summary>
public class GetTipPanel : BasePanel
{
    /// <summary>
    /// The image stays unset until the load callback runs.
    /// </summary>
    public override void Init()
    {
        // 去加载图片
        BaseManager<ResMgr>.Instence.LoadAsync<Sprite>("TipImage/" + BaseManager<LevelMgr>.Instence.NowLevelInfo.tipImageName, (obj) =>
        {
            //得到关卡图片组件
            Image image = GetControl<Image>("img_TipImg");
            //设置关卡图片
            image.sprite = obj;
        });
    }

    protected override void BtnOnClick(string btnName)
    {
        base.BtnOnClick(btnName);

        switch (btnName)
        {
            case "btn_OK":
                //提示界面隐藏
                BaseManager<UIManager>.Instence.HidePanel<GetTipPanel>();
                break;
        }
    }
}
