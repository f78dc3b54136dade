namespace Bounce
{
    /// <summary>
    /// The colours of a LevelColorScheme, in its order.
    /// </summary>
    public enum ColorType
    {
        Background,
        Lift,
        Wall,
        Danger
    }
}
