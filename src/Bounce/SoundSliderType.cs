namespace Bounce
{
    public enum SoundSliderType
    {
        SFX,
        Music
    }
}
