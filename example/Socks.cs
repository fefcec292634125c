using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void Socks()
    {
        var popups = GameGui(() => GameSocks.Instance.HideHelper());
        var game = Obj("Game").AddComponent<GameSocks>();
        Voice(game.gameObject);
        game.Sounds = Clips("voice", 10);
        game.SuccessPopup = popups[0];
        game.FailurePopup = popups[1];
        game.CompletePopup = popups[2];
        game.Particles = Particles();
        game.distance = 1f;
        game.bb = Enumerable.Repeat(false, 10).ToList();
        var creator = Obj("Socks").AddComponent<SocksCreator>();
        creator.corrnerUpLeft = Obj("CornerUpLeft", 2, 10).transform;
        creator.corrnerDownRight = Obj("CornerDownRight", 18, 2).transform;
        creator.lying = Sprites("lying", 10).ToList();
        creator.collected = Sprites("collected", 10).ToList();
        creator.sock = Engine.Prefab(Obj("Sock"));
        creator.sock.AddComponent<Sock>();
    }
}
