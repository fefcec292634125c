namespace WelbeVel.Ads.Api
{
    public interface IAdHandler
    {
    }
}
