/// <summary>
/// 画线颜色, numbered as the colorId of LineColorInfo.json.
/// </summary>
public enum E_LineColor
{
    black,
    red,
    green,
    blue,
    red2yellow,
    cyan2yellow,
    magenta2cyan,
    magenta2blue,
    red2green
}
