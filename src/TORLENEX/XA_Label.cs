namespace TORLENEX{

// The values of a layout's align attribute: the screen edge or corner it sticks to, as an angle clockwise from the top.
public static class XA_Label
{
    /// <summary>
    /// Eight directions 45 apart, so opposite sides differ by 180, as _L 270 and _R 90.
    /// </summary>
    public const int _T = 0;
    public const int _TR = 45;
    public const int _R = 90;
    public const int _BR = 135;
    public const int _B = 180;
    public const int _BL = 225;
    public const int _L = 270;
    public const int _TL = 315;
}

}
