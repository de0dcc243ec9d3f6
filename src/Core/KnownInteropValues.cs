namespace Core;

public static class KnownInteropValues
{
    /// <summary>
    /// Extended window style that paints a window and its children together, bottom to top.
    /// </summary>
    public const int WS_EX_COMPOSITED = 0x02000000;
}
