/*
 * Assembles the clothesline scene. The game object gets its scene images, line ends, basket and
 * tuning numbers. An ironing board, two cupboards, the iron and its hint follow. Three lines then
 * each carry one piece of clothing. Every ClothImg is given the same swipe hint and the same
 * ironing hint, so all three pieces share those two tutorial objects.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Clothesline()
    {
        var game = Game<GameClothesline>(7, () => GameClothesline.Instance.HideHelper());
        game.bg = Img("Background", 10, 6).GetComponent<Image>();
        game.roomElement = Img("Room", 10, 6);
        game.screenHider = Img("ScreenHider", 10, 6);
        game.startPos = Obj("LineStart", 16, 9).transform;
        game.endPos = Obj("LineEnd", 0, 9).transform;
        game.basket = Img("Basket", 10, 1).transform;
        game.speed = 0.2f;
        game.speedCloth = 20f;
        game.delay = 20f;
        game.rangeX = 2f;
        game.rangeY = 1f;
        game.distance = 1.5f;
        game.hideSpeed = 2f;
        game.startParticleSize = 1f;
        game._handSwipe = Img("SwipeHint", 10, 6, active: false);

        var board = Img("Board", 6, 4).AddComponent<IronBoard>();
        Voice(board.gameObject);
        board.Sound = new AudioClip("BoardCreak", 1f);
        var clothes = Img("ClothCupboard", 16, 5).AddComponent<CupCloth>();
        var socks = Img("SockCupboard", 2, 5).AddComponent<CupSocks>();
        // The chained assignment creates each state's Sprite once, so both cupboards hold the same
        // two sprite instances.
        clothes.OpenSprite = socks.OpenSprite = new Sprite("CupboardOpen");
        clothes.ClosedSprite = socks.ClosedSprite = new Sprite("CupboardClosed");
        game.iron = Img("Iron", 6, 7);
        game.iron.AddComponent<Iron>();
        var hint = Add<Pointer>("IronHint", 6, 6);
        hint._animator = hint.gameObject.AddComponent<Animator>();

        // For index i the rope sits at x = 4 + 6i (4, 10, 16), while line and peg sit at x = 4 +
        // 4i (4, 8, 12). Each cloth is parented under its peg, which is parented under its line.
        string[] names = { "Shirt", "Dress", "Sock" };
        for (int i = 0; i < names.Length; i++)
        {
            Img("Rope" + i, 4 + 6 * i, 9.5f).AddComponent<Rope>();
            var line = Obj("Line" + i, 4 + 4 * i, 9);
            line.AddComponent<TargetCloth>();
            line.AddComponent<Animation>();
            var cloth = Img(names[i], 4 + 4 * i, 9, Obj("Peg" + i, 4 + 4 * i, 9, line)).AddComponent<ClothImg>();
            cloth.gameObject.AddComponent<ParticleSystem>();
            // Only the "Sock" entry marks its cloth as a sock.
            cloth.sock = names[i] == "Sock";
            cloth.ironTime = 0.1f;
            cloth.forIron = new Sprite(names[i] + "Flat");
            cloth.ironed = new Sprite(names[i] + "Ironed");
            cloth._swipeTutorial = game._handSwipe;
            cloth._ironingTutorial = hint;
        }
    }
}
