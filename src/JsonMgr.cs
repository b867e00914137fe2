/*
 * Reads and writes objects as fileName.json, with LitJson by default or Unity's JsonUtility when
 * asked. Writes go to persistentDataPath, while reads prefer a file under streamingAssetsPath and
 * fall back to persistentDataPath.
 */
using LitJson;
using UnityEngine;

public class JsonMgr
{
    private static JsonMgr instance = new JsonMgr();
    public static JsonMgr Instance
    {
        get 
        {
            return instance;
        }
    }

    private JsonMgr()
    {

    }

    /// <summary>
    /// 存储Json数据
    /// </summary>
    /// <param name="data">存储的对象</param>
    /// <param name="fileName">存储的文件名字</param>
    /// <param name="jsonType">存储的格式</param>
    public void SaveData(object data,string fileName,JsonType jsonType=JsonType.LitJson)
    {
        string path= string.Format("{0}/{1}.json", Application.persistentDataPath, fileName);
        string jsonStr = "";
        switch (jsonType)
        {
            case JsonType.JsonUtility:
                jsonStr = JsonUtility.ToJson(data);
                break;
            case JsonType.LitJson:
                jsonStr = JsonMapper.ToJson(data);
                break;
            // A jsonType with no case leaves jsonStr empty, so an empty file is written.
            default:
                break;
        }
        System.IO.File.WriteAllText(path, jsonStr);
    }

    /// <summary>
    /// 读取Json数据
    /// </summary>
    /// <typeparam name="T">读取的类型</typeparam>
    /// <param name="fileName">读取的文件名</param>
    /// <param name="jsonType">读取的文件格式</param>
    /// <returns>读取的对象</returns>
    public T ReadData<T>(string fileName,JsonType jsonType=JsonType.LitJson) where T:new ()
    {
        // A streamingAssets file wins over a saved one, so while it exists, data written by
        // SaveData under the same name is not read back.
        string jsonFileName = string.Format("{0}/{1}.json", Application.streamingAssetsPath, fileName);
        if (!System.IO.File.Exists(jsonFileName))
        {
            jsonFileName = string.Format("{0}/{1}.json", Application.persistentDataPath, fileName);
        }
        if (!System.IO.File.Exists(jsonFileName))
        {
            // With no file in either place the caller gets a newly constructed T, which is why T
            // needs a parameterless constructor.
            return new T();
        }
        string jsonStr=System.IO.File.ReadAllText(jsonFileName);
        // Stays default(T) when jsonType matches no case.
        T data = default(T);
        switch (jsonType)
        {
            case JsonType.JsonUtility:
                data = JsonUtility.FromJson<T>(jsonStr);
                break;
            case JsonType.LitJson:
                data = JsonMapper.ToObject<T>(jsonStr);
                break;
            default:
                break;
        }
        return data;
    }
}
