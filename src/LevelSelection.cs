using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using WelbeVel.HouseAds.Api;

/// <summary>
/// Level menu: shows the game buttons one at a time and opens scenes through SwitchScene.
/// </summary>
public class LevelSelection : MonoBehaviour
{
    public GameObject HouseAd;
    public GameObject[] buttonGame;

    [Tooltip("Loading Screen which should be displayed first")]
    public string LoadingScene = "Loading";
	
	private SwitchScene _switchScene;
	
	void Awake()
	{
		_switchScene = GetComponent<SwitchScene>();
		
		if(_switchScene == null)
		{
			// Switching scene functionality is missing so we attach this script automatically
			_switchScene = gameObject.AddComponent<SwitchScene>( );
		}
    }

    private void Start()
    {
        StartCoroutine(StartAnimations());
    }

    private IEnumerator StartAnimations()
    {
        for (int itemGame = 0; itemGame < buttonGame.Length; itemGame++)
        {
            // Each button turns on 0.1 s after the one before; with 5 buttons the last shows after
            // 0.5 s.
            yield return new WaitForSeconds(0.1f);
            buttonGame[itemGame].SetActive(true);
        }
    }
    /// <summary>
    /// Switches to the specific scene. Displays an ad if one is available.
    /// </summary>
    /// <param name="name">Name of the scene which should be loaded</param>
    public void SwitchToScene(string name)
	{
		SwitchToScene(name, true);
	}
	
	/// <summary>
	/// Switches to the specific scene without an ad
	/// </summary>
	/// <param name="name">Name of the scene which should be loaded</param>
	public void SwitchToSceneWithoutAds(string name)
	{
		SwitchToScene(name, false);
	}
	
	/// <summary>
	/// Switches to the specific scene.
	/// </summary>
	/// <param name="name">Name of the scene which should be loaded</param>
	/// <param name="showAds">If this value is set to true an ad will appear before the scene is loaded.</param>
	public void SwitchToScene(string name, bool showAds)
	{
		// With showAds the loading screen and ad run before the scene; otherwise the scene loads
		// directly.
		if(showAds)
		{
			_switchScene.LoadLevelWithLoadingScreenAndAd(name);
		}
		else
		{
			_switchScene.LoadLevel(name);
		}
	}
    public void HidePopup()
    {
        GUIManager.Instance.HidePopUp(this.gameObject);
        // The house ad is shown again only when the popup closes, if one is assigned.
        if (HouseAd != null)
            HouseAd.SetActive(true);
    }

}
