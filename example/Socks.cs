/*
 * Makes the socks scene: the game gets a distance and ten false flags in bb, and a SocksCreator
 * gets two corner transforms, ten lying and ten collected sprites, and a Sock prefab.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void Socks()
    {
        var game = Game<GameSocks>(10, () => GameSocks.Instance.HideHelper());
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
