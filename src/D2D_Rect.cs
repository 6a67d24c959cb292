/// <summary>
/// Holds a rectangle's integer bounds as minimum and maximum X and Y.
/// </summary>
public struct D2D_Rect
{
    public int XMin, XMax, YMin, YMax;
}
