/*
 * Runs the current level. LoadLevel clears the old one, looks up its LevelInfo, instantiates the
 * prefab under Resources/Level and resets the draw and game panels. When the PLATER_DRAW_OVER
 * event arrives, a coroutine polls the level each frame; a win records progress, spends energy and
 * opens the pass panel after a delay, and a failure reloads the same level after two seconds.
 * Every coroutine runs on the shared MonoMgr runner so ClearLevel can stop it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelMgr : BaseManager<LevelMgr>
{
    private LevelBase nowLevelObj;
    private LevelInfo nowLevelInfo;
    private Coroutine checkLevelCoro;
    private bool isGetResult = false;
    private Coroutine winCoro;
    private Coroutine reloadLevelCoro;

    public LevelInfo NowLevelInfo { get { return nowLevelInfo; } }
    public LevelMgr()
    {
        BaseManager<EventCenter>.Instence.AddEventListener("PLATER_DRAW_OVER", OnPlayerDrawOver);
    }

    public void LoadLevel(int levelID)
    {
        Debug.Log(string.Format("加载关卡ID：{0}", levelID));
        // Clearing first stops any pending win or reload coroutine, so a delayed WinCoro or
        // ReloadLevelCoro from the previous level cannot fire after the new one loads.
        ClearLevel();
        nowLevelInfo = BaseManager<GameDataMgr>.Instence.GetLevelInfo(levelID);
        // ResMgr instantiates GameObjects, so this is a fresh copy in the scene.
        GameObject go = BaseManager<ResMgr>.Instence.Load<GameObject>(string.Format("Level/{0}", nowLevelInfo.levelName));
        nowLevelObj = go.GetComponent<LevelBase>();
        nowLevelObj.InitLevelInfo(nowLevelInfo);
        BaseManager<UIManager>.Instence.GetPanel<DrawPanel>().canDraw = true;
        BaseManager<UIManager>.Instence.GetPanel<GamePanel>().UpdateNowLevel();
        Debug.Log(string.Format("加载关卡成功：{0}", nowLevelInfo.levelName));
    }

    public void ReloadLevel()
    {
        LoadLevel(nowLevelInfo.id);
    }

    IEnumerator CheckLevel()
    {
        while (!isGetResult)
        {
            // Win is tested before failure each frame, so when both hold in the same frame the
            // level counts as won.
            if (nowLevelObj.CheckWin())
            {
                GameWin();
                yield break;
            }
            else if (nowLevelObj.CheckFailed())
            {
                GameFaild();
                yield break;
            }
            yield return null;
        }
    }

    public void GameWin()
    {
        // Only raises the highest passed id, so replaying an earlier level keeps the stored
        // progress.
        if (nowLevelInfo.id > BaseManager<GameDataMgr>.Instence.userData.newPassLevelID)
        {
            BaseManager<GameDataMgr>.Instence.userData.newPassLevelID = nowLevelInfo.id;
        }
        // Example: 20 energy drops to 15, after which GameDataMgr's timer adds one point every 60
        // seconds while energy is below 20.
        BaseManager<GameDataMgr>.Instence.userData.energyValue -= 5;
        BaseManager<GameDataMgr>.Instence.SaveUserData();
        nowLevelObj.ShowPassTick();
        winCoro = BaseManager < MonoMgr> .Instence.StartCoroutine(WinCoro());
        Debug.Log("过关");
    }

    IEnumerator WinCoro()
    {
        yield return new WaitForSeconds(1.2f);
        BaseManager<UIManager>.Instence.ShowPanel<LevelPassPanel>();
        AdMander.Instance.BtnClick("GameWin");
    }

    public void GameFaild()
    {
        Debug.Log("失败");
        AdMander.Instance.BtnClick("GameFaild");
        nowLevelObj.ShowOverCross();
        reloadLevelCoro = BaseManager<MonoMgr>.Instence.StartCoroutine(ReloadLevelCoro());
    }

    IEnumerator ReloadLevelCoro()
    {
        yield return new WaitForSeconds(2f);
        LoadLevel(nowLevelInfo.id);
    }

    private void OnPlayerDrawOver(object obj)
    {
        nowLevelObj.OnPlayerDrawOver();
        isGetResult = false;
        checkLevelCoro = BaseManager<MonoMgr>.Instence.StartCoroutine(CheckLevel());
    }
    public void ClearLevel()
    {
        BaseManager<UIManager>.Instence.GetPanel<DrawPanel>().ClearLines();
        if (nowLevelObj != null)
        {
            GameObject.Destroy(nowLevelObj.gameObject);
            nowLevelObj = null;
        }
        if (checkLevelCoro!=null)
        {
            BaseManager<MonoMgr>.Instence.StopCoroutine(checkLevelCoro);
            checkLevelCoro = null;
        }
        if (reloadLevelCoro != null)
        {
            BaseManager<MonoMgr>.Instence.StopCoroutine(reloadLevelCoro);
            reloadLevelCoro = null;
        }
        if (winCoro != null)
        {
            BaseManager<MonoMgr>.Instence.StopCoroutine(winCoro);
            winCoro = null;
        }
        isGetResult = false;
    }
}
