/// <summary>
/// Names three split choices; Default is zero, so unset fields read Default.
/// </summary>
public enum D2D_SplitOrder
{
    Default,
    KeepLargest,
    KeepSmallest
}
