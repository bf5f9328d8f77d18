namespace Common
{
    public enum AdType
    {
        Banner,
        IABBanner,
        Leaderboard,
        MediumRectangle,
        SmartBanner
    }
}
