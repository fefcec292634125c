namespace WelbeVel.Ads.Api
{
    public class NullAdHandler : IAdHandler
    {
    }
}
