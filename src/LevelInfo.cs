/// <summary>
/// Data for one level; LevelBase reads waitTime as the countdown length in seconds.
/// </summary>
public class LevelInfo
{
    public int id;
    
    public string levelName;

    public int waitTime;

    public string levelText;

    public string winText;

    public string tipImageName;
}
