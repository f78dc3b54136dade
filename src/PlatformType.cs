public enum PlatformType
{
    Desktop,
    Mobile
}
