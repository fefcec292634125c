/*
 * Loads scenes on behalf of UI calls by passing them to the loading-screen handler from
 * WelbeVelManager. Check fetches the handler on first use. There are three entry points: a plain
 * load, a load with the loading screen, and a load with the loading screen and an ad.
 */
using WelbeVel.LoadingScreen.Api;
using UnityEngine;

namespace WelbeVel.HouseAds.Api
{
    public class SwitchScene : MonoBehaviour
    {
        private ILoadingScreenHandler _loadingScreenHandler;

        public void LoadLevel(string levelName)
        {
            Check();
            _loadingScreenHandler.LoadSceneWithoutLoadingScreen(levelName);
        }

        public void LoadLevelWithLoadingScreen(string levelName)
        {
            Check();
            _loadingScreenHandler.LoadSceneAndShowLoadingScreen(levelName, false);
        }

        public void LoadLevelWithLoadingScreenAndAd(string levelName)
        {
            Check();
            // GAME_NOADS is 0 when the key is unset, so the ad is requested unless the key holds a
            // nonzero value.
            if (PlayerPrefs.GetInt("GAME_NOADS", 0) == 0)
            {
                _loadingScreenHandler.LoadSceneAndShowLoadingScreen(levelName, true);
            }
            else
            {
                _loadingScreenHandler.LoadSceneAndShowLoadingScreen(levelName, false);
            }
        }
        
        /// <summary>
        /// The handler is cached after it is fetched; if the fetch returned null, the next call
        /// tries again.
        /// </summary>
        private void Check()
        {
            if (_loadingScreenHandler == null)
            {
                _loadingScreenHandler = WelbeVelManager.LoadingScreenHandler;
            }   
        }
    }
}
