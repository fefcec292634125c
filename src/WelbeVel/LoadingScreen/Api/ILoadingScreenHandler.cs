namespace WelbeVel.LoadingScreen.Api
{
    public interface ILoadingScreenHandler
    {
        void LoadSceneWithoutLoadingScreen(string sceneName);
        void LoadSceneAndShowLoadingScreen(string sceneName, bool showAd);
    }
}
