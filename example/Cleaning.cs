using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Cleaning()
    {
        var popups = GameGui(() => GameClean.Instance.HideHelper());
        var game = Obj("Game").AddComponent<GameClean>();
        Voice(game.gameObject);
        game.Sounds = Clips("voice", 2);
        game.SuccessPopup = popups[0];
        game.FailurePopup = popups[1];
        game.CompletePopup = popups[2];
        game.Particles = Particles();
        game.shkaf = Img("Wardrobe", 16, 6);
        game.shkaf.AddComponent<Animation>();
        for (int i = 0; i < 11; i++)
        {
            var dirt = Img("Dirt" + i, 2 + 1.5f * i, 3).AddComponent<VacuumDirt>();
            dirt.dAlf = 2f;
        }
        var vacuum = Img("Vacuum", 10, 10).AddComponent<Vacuum>();
        vacuum.speed = 20f;
        vacuum.distance = 0.5f;
    }
}
