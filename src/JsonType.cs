/// <summary>
/// Json存储格式
/// </summary>
public enum JsonType
{
    JsonUtility,
    LitJson
}
