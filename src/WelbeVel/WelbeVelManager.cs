using UnityEngine;
using WelbeVel.LoadingScreen.Api;
using WelbeVel.LoadingScreen.Impl;

namespace WelbeVel
{
    /// <summary>
    /// Hands out the shared services; the loading-screen handler is made on first use and kept
    /// across scenes.
    /// </summary>
    public static class WelbeVelManager
    {
        private static LoadingScreenHandler _loadingScreenHandler;

        public static ILoadingScreenHandler LoadingScreenHandler
        {
            get
            {
                if (_loadingScreenHandler == null)
                {
                    _loadingScreenHandler = new GameObject("WelbeVelManager").AddComponent<LoadingScreenHandler>();
                }
                return _loadingScreenHandler;
            }
        }
    }
}
