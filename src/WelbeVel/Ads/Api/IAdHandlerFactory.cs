namespace WelbeVel.Ads.Api
{
    public interface IAdHandlerFactory
    {
    }
}
