/*
 * Holds game data from its first access. The constructor reads saved user data through JsonMgr,
 * parses the level and line-color tables from Resources text assets with LitJson, and starts an
 * endless per-second coroutine on the shared MonoMgr runner. That coroutine broadcasts a tick and
 * refills energy while it is below 20, saving user data after each refill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class GameDataMgr : BaseManager<GameDataMgr>
{
    public UserData userData;
    private List<LevelInfo> levelInfos;
    private List<LineColorInfo> lineColorInfos;
    private int countEnergyTime = 60;
    public List<LevelInfo> LevelInfos { get { return levelInfos; } }
    public List<LineColorInfo> LineColorInfos { get { return lineColorInfos; } }
    public GameDataMgr()
    {
        userData = JsonMgr.Instance.ReadData<UserData>("UserData");
        TextAsset levelTxt = BaseManager<ResMgr>.Instence.Load<TextAsset>("Jsons/LevelInfo");
        levelInfos = JsonMapper.ToObject<List<LevelInfo>>(levelTxt.text);
        TextAsset lineTxt = BaseManager<ResMgr>.Instence.Load<TextAsset>("Jsons/LineColorInfo");
        lineColorInfos = JsonMapper.ToObject<List<LineColorInfo>>(lineTxt.text);
        BaseManager<MonoMgr>.Instence.StartCoroutine(EnergyCountTime());
    }

    /// <summary>
    /// Linear search that returns the first entry with that id, or null if none matches.
    /// </summary>
    public LevelInfo GetLevelInfo(int levelID)
    {
        foreach (var item in levelInfos)
        {
            if (item.id==levelID)
            {
                return item;
            }
        }
        return null;
    }

    public LineColorInfo GetLineColorInfo(int colorId)
    {
        foreach (var item in lineColorInfos)
        {
            if (item.colorId == colorId)
            {
                return item;
            }
        }
        return null;
    }

    public int CountEnergyTime
    {
        get
        {
            return countEnergyTime;
        }
    }

    IEnumerator EnergyCountTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            BaseManager<EventCenter>.Instence.SendMessage("COUNT_TIME_UPDATE", null);
            // Example: with energy at 18 the counter reaches 0 after 60 ticks, energy becomes 19,
            // the counter resets to 60 and the data is saved; at 20 or more the counter stays
            // where it is.
            if (userData.energyValue<20)
            {
                countEnergyTime--;
                if (countEnergyTime<=0)
                {
                    userData.energyValue++;
                    countEnergyTime = 60;
                    SaveUserData();
                }
            }
        }
    }

    public void SaveUserData()
    {
        JsonMgr.Instance.SaveData(userData, "UserData");
    }
}
