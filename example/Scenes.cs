/*
 * Scenes are built in code and registered under their names in Engine.Scenes. Obj is the base: a 1
 * by 1 RectTransform object placed at x, y, optionally parented and set inactive. Add, Img and Btn
 * layer on top of it a component, a sprite named after the object, or a click listener. Game
 * builds on GameGui, which builds on Gui, which calls Kept. A scene made through Game therefore
 * has music and ad objects, camera, GUI, helpers, three popups, voice clips and particles before
 * its own objects.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using WelbeVel.HouseAds.Api;

/// <summary>
/// What Unity's scene files hold: each scene's objects, their fields and their wiring, built in
/// code. Art is blank: sprites and clips are named placeholders.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        Engine.Scenes["Menu"] = Menu;
        // Loading holds only a camera and a bare LoadingScreen object, with no GUI.
        Engine.Scenes["Loading"] = () => { Obj("Camera").AddComponent<Camera>(); Obj("LoadingScreen"); };
        Engine.Scenes["Laundry"] = Laundry;
        Engine.Scenes["Cleaning"] = Cleaning;
        Engine.Scenes["Clothesline"] = Clothesline;
        Engine.Scenes["Flowers"] = Flowers;
        Engine.Scenes["Socks"] = Socks;
        Engine.Scenes["ToyRoom"] = ToyRoom;
        Engine.Scenes["SandCastles"] = SandCastles;
        Engine.Scenes["Tent"] = Tent;
    }

    /// <summary>
    /// The order of this list sets where each level button lands in Menu.
    /// </summary>
    static readonly string[] Games = { "Laundry", "Cleaning", "Clothesline", "Flowers", "Socks", "ToyRoom", "SandCastles", "Tent" };

    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        ((RectTransform)go.transform).sizeDelta = new Vector2(1, 1);
        if (parent != null)
        {
            // Parenting comes first and position is set afterwards, so x and y are world
            // coordinates, not offsets from the parent.
            go.transform.SetParent(parent.transform);
        }
        go.transform.position = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, x, y, parent, active).AddComponent<T>();
    }

    static Button Btn(string name, float x, float y, UnityAction click, GameObject parent = null, bool active = true)
    {
        var b = Add<Button>(name, x, y, parent, active);
        b.gameObject.AddComponent<Image>();
        b.onClick.AddListener(click);
        return b;
    }

    static GameObject Img(string name, float x, float y, GameObject parent = null, bool active = true)
    {
        var img = Add<Image>(name, x, y, parent, active);
        img.sprite = new Sprite(name);
        return img.gameObject;
    }

    static AudioClip[] Clips(string prefix, int count, float length = 1f)
    {
        // Names run from prefix0 to prefix(count - 1). For example, Clips("voice", 3) gives
        // voice0, voice1 and voice2, each one second long by default.
        return Enumerable.Range(0, count).Select(i => new AudioClip(prefix + i, length)).ToArray();
    }

    static Sprite[] Sprites(string prefix, int count)
    {
        return Enumerable.Range(0, count).Select(i => new Sprite(prefix + i)).ToArray();
    }

    static AudioSource Voice(GameObject go)
    {
        return go.AddComponent<AudioSource>();
    }

    /// <summary>Music and the ad service, made once and kept across scenes.</summary>
    static void Kept()
    {
        // Once Music.Instance is non-null, nothing more is made, so later scenes add no second
        // music or ad objects.
        if (Music.Instance != null)
        {
            return;
        }
        var music = Obj("Music");
        var theme = music.AddComponent<AudioSource>();
        theme.clip = new AudioClip("Theme", 60f);
        theme.loop = true;
        music.AddComponent<Music>();
        Obj("Mediation").AddComponent<CG_MediationHandler>();
        Obj("VideoAds").AddComponent<VideoAdHandler>();
    }

    static GUIManager Gui()
    {
        Kept();
        Obj("Camera").AddComponent<Camera>();
        var go = Obj("GUI");
        go.AddComponent<SwitchScene>();
        var gui = go.AddComponent<GUIManager>();
        gui.ShowAnimation = new AnimationClip("PopupShow", 0.5f);
        gui.HideAnimation = new AnimationClip("PopupHide", 0.5f);
        gui.ShowHelperAnimation = new AnimationClip("HelperShow", 0.5f);
        gui.HideHelperAnimation = new AnimationClip("HelperHide", 0.5f);
        gui.HouseAd = Obj("HouseAd", 18, 1, active: false);
        gui.MuteButton = Add<Toggle>("Mute", 19, 11);
        // The toggle's new value is ignored; every change just calls ToggleMuteMusic.
        gui.MuteButton.onValueChanged.AddListener(on => gui.ToggleMuteMusic());
        return gui;
    }

    /// <summary>What every game scene holds; returns the Success, Failure and Complete popups.</summary>
    static GameObject[] GameGui(UnityAction hideHelper = null)
    {
        var gui = Gui();
        gui.Helpers = new[] { "Helper0", "Helper1" }.Select(n =>
        {
            var h = Obj(n, 2, 2);
            h.AddComponent<Animation>();
            h.AddComponent<AudioSource>();
            return h;
        }).ToArray();
        // With no hideHelper given, the back button falls back to the GUI's own HideHelper.
        gui.HelperBack = Btn("HelperBack", 1, 11, hideHelper ?? gui.HideHelper).gameObject;
        gui.HelperBack.AddComponent<Animation>();
        // Popups come back in Success, Failure, Complete order, which Game reads as indexes 0, 1
        // and 2. Each popup has Restart at x 9 and Home at x 11, which switches to Menu.
        return new[] { "Success", "Failure", "Complete" }.Select(n =>
        {
            var popup = Obj(n + "Popup", 10, 6);
            popup.AddComponent<Animation>();
            Btn(n + "Restart", 9, 5, gui.Restart, popup);
            Btn(n + "Home", 11, 5, () => gui.SwitchToScene("Menu"), popup);
            return popup;
        }).ToArray();
    }

    /// <summary>A game scene's GUI and its game object, with the popups, particles and voice clips
    /// that every game class holds under the same names.</summary>
    static T Game<T>(int clips, UnityAction hideHelper = null) where T : MonoBehaviour
    {
        var popups = GameGui(hideHelper);
        var game = Obj("Game").AddComponent<T>();
        Voice(game.gameObject);
        // Fields are found by name, so every game class must declare Sounds, SuccessPopup,
        // FailurePopup, CompletePopup and Particles. A missing name makes GetField return null,
        // and the call then fails.
        Set(game, "Sounds", Clips("voice", clips));
        Set(game, "SuccessPopup", popups[0]);
        Set(game, "FailurePopup", popups[1]);
        Set(game, "CompletePopup", popups[2]);
        Set(game, "Particles", Add<ParticleSystem>("Particles", 10, 6));
        return game;
    }

    /// <summary>Sets a field, private ones too, as the inspector does.</summary>
    static void Set(object target, string field, object value)
    {
        // Searches instance fields, public and non-public, on the target's runtime type. A value
        // of the wrong type makes SetValue throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    static void Menu()
    {
        var gui = Gui();
        for (int i = 0; i < 2; i++)
        {
            var c = Obj("Helper" + i, 4 + 12 * i, 3);
            c.AddComponent<Animation>().clip = new AnimationClip("Wave", 1f);
            var ch = c.AddComponent<GUIChar>();
            // id copies i so each button passes its own index rather than the shared loop
            // variable's final value of 2.
            int id = i;
            c.AddComponent<Button>().onClick.AddListener(() => ch.SavePrincess(id));
        }
        var levels = Obj("Levels", 10, 7);
        levels.AddComponent<Animation>();
        var sel = levels.AddComponent<LevelSelection>();
        sel.HouseAd = gui.HouseAd;
        // Button i goes to x = 2 + 5·(i % 4) and y = 9 − 3·(i / 4), so four buttons per row. For
        // example, Socks at i = 4 lands at x 2, y 6. All buttons start inactive under Levels.
        sel.buttonGame = Games.Select((n, i) => Btn(n, 2 + i % 4 * 5, 9 - i / 4 * 3, () => sel.SwitchToScene(n), levels, false).gameObject).ToArray();
        Btn("Close", 19, 9, sel.HidePopup, levels);
        Add<MoreButtonClick>("More", 18, 3);
        Add<MoreGamesManager>("MoreGamesManager");
        Add<showad>("ShowAd");
        Btn("Quit", 1, 11, gui.QuitApp);
    }
}
