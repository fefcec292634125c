/*
 * Sets up the cleaning scene: the game GUI with two voice clips, a wardrobe, eleven VacuumDirt
 * pieces spaced 1.5 apart from x 2 to x 17, and the Vacuum.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Cleaning()
    {
        var game = Game<GameClean>(2, () => GameClean.Instance.HideHelper());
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
