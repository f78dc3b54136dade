namespace Bounce
{
    public enum SurfaceType
    {
        White_Basic,
        Disappearing,
        Smol_Disappearing,
        Flipped_White,
        ZeroG_Small_Disappearing
    }
}
