namespace QUALARA{

// The frame a UI node is laid out in (a value: each child works on its own copy): screen DPI, origin, size.
public struct CalcDim
{
    public float DPI;
    public float X;
    public float Y;
    public float Width;
    public float Height;
}

}
