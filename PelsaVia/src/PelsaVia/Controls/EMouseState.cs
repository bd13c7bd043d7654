namespace PelsaVia.Controls
{
    /// <summary>
    /// Where the mouse is relative to a button or an item, so its owner can pick the colours to
    /// paint it with.
    /// </summary>
    public enum EMouseState
    {
        Normal,
        Hover,
        Pressed
    }
}
