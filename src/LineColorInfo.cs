/// <summary>
/// Plain data record pairing a colour id with a display name and an image name.
/// </summary>
public class LineColorInfo
{
    public int colorId;

    public string colorName;

    public string imgName;
}
