using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using WelbeVel.LoadingScreen.Api;

namespace WelbeVel.LoadingScreen.Impl
{
    /// <summary>
    /// Loads a scene directly, or shows the loading scene first, then the interstitial when asked,
    /// then the scene.
    /// </summary>
    public class LoadingScreenHandler : MonoBehaviour, ILoadingScreenHandler
    {
        public string LoadingScene = "Loading";

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        public void LoadSceneWithoutLoadingScreen(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
        }

        public void LoadSceneAndShowLoadingScreen(string sceneName, bool showAd)
        {
            StartCoroutine(LoadWithLoadingScreen(sceneName, showAd));
        }

        IEnumerator LoadWithLoadingScreen(string sceneName, bool showAd)
        {
            SceneManager.LoadScene(LoadingScene);
            yield return null;
            if (showAd)
            {
                CG_MediationHandler.Instance.ShowInterstitial();
            }
            SceneManager.LoadScene(sceneName);
        }
    }
}
