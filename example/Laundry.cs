/*
 * Puts together the laundry scene with three helpers. Wear makes a garment with its type, the
 * collider it is dropped on and the object that stands for it there. Hand makes an animated
 * pointer. Bottle makes a bottle with a pour clip, aimed at the drawer collider. The clean piles
 * are made before the game so the same two objects can be handed to both the game and the washer.
 * Dirty garments target the two baskets, and the two dirty piles target the washer's collider and
 * its in-washer images.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static Wear Wear(string name, float x, float y, Enums.WearTypes type, Collider2D target, GameObject targetObject)
    {
        var w = Obj(name, x, y).AddComponent<Wear>();
        w.GetComponent<Image>().sprite = new Sprite(name);
        w.Type = type;
        w.TargetPile = target;
        // A null target object stays null. Otherwise its transform is cast to RectTransform, which
        // holds for objects made by Obj.
        w.TargetObject = targetObject == null ? null : (RectTransform)targetObject.transform;
        return w;
    }

    static Pointer Hand(string name, float x, float y)
    {
        var p = Add<Pointer>(name, x, y);
        p._animator = p.gameObject.AddComponent<Animator>();
        return p;
    }

    static Bottle Bottle(string name, float x, Enums.WearTypes type, Collider2D drawer)
    {
        // Every bottle stands at height 2; only x varies.
        var b = Add<Bottle>(name, x, 2);
        b.gameObject.AddComponent<Animation>();
        b.Type = type;
        b.Target = drawer;
        b.PourAnimation = new AnimationClip("Pour", 1f);
        return b;
    }

    static void Laundry()
    {
        // Clean piles get no target collider and no target object.
        var cleanWhite = Wear("CleanWhite", 12, 1, Enums.WearTypes.White, null, null);
        var cleanColored = Wear("CleanColored", 14, 1, Enums.WearTypes.Colored, null, null);
        var game = Game<GameManager>(23);
        game.CleanWhitePile = cleanWhite;
        game.CleanColoredPile = cleanColored;

        var washer = Add<Washer>("Washer", 15, 5);
        washer.gameObject.AddComponent<Animation>();
        Voice(washer.gameObject);
        // This 3 by 3 collider on the washer is the drop target given to both dirty piles at the
        // end.
        washer.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(3, 3);
        washer.Activate = new AnimationClip("WasherActivate", 1f);
        washer.Washing = new AnimationClip("Washing", 3f);
        washer.WorkSound = new AudioClip("WasherWork", 3f);
        washer.DoorOpened = Img("DoorOpened", 15, 5);
        washer.DoorClosed = Img("DoorClosed", 15, 5);
        washer.DirtyWhite = Img("WhiteInWasher", 15, 5);
        washer.DirtyColored = Img("ColoredInWasher", 15, 5);
        var drawer = Add<BoxCollider2D>("Drawer", 15, 8);
        drawer.size = new Vector2(2, 2);
        washer.ContOpened = Img("DrawerOpened", 15, 8);
        washer.ContClosed = Img("DrawerClosed", 15, 8);
        washer.White = Bottle("WhiteBottle", 18, Enums.WearTypes.White, drawer);
        washer.Colored = Bottle("ColoredBottle", 19.5f, Enums.WearTypes.Colored, drawer);
        washer._whiteHand = Hand("HandWhiteBottle", 18, 3);
        washer._colouredHand = Hand("HandColoredBottle", 19.5f, 3);
        // Power calls Wash with 3, the same length as the Washing clip and the work sound.
        washer.PowerButton = Btn("Power", 17, 5, () => washer.Wash(3f));
        washer.chColor = 0.5f;
        washer.btnColor = new[] { Color.white, new Color(1, 0.5f, 0.5f) };
        washer.WhiteCleanPile = cleanWhite;
        washer.ColoredCleanPile = cleanColored;
        game.mWasher = washer;

        var whiteBasket = Add<BoxCollider2D>("WhiteBasket", 3, 2);
        var coloredBasket = Add<BoxCollider2D>("ColoredBasket", 8, 2);
        // The chained assignment gives both baskets the same 3 by 3 size.
        whiteBasket.size = coloredBasket.size = new Vector2(3, 3);
        var whiteSorted = Img("WhiteSorted", 3, 2);
        var coloredSorted = Img("ColoredSorted", 8, 2);
        var pile = Add<DirtyPile>("DirtyPile", 5, 10);
        Voice(pile.gameObject);
        // White garments target the white basket and its sorted image; colored ones target the
        // colored pair.
        pile.White = new[] {
            Wear("WhiteShirt", 2, 10, Enums.WearTypes.White, whiteBasket, whiteSorted),
            Wear("WhiteTowel", 4, 10, Enums.WearTypes.White, whiteBasket, whiteSorted) };
        pile.Colored = new[] {
            Wear("RedDress", 6, 10, Enums.WearTypes.Colored, coloredBasket, coloredSorted),
            Wear("BlueJeans", 8, 10, Enums.WearTypes.Colored, coloredBasket, coloredSorted) };
        game.mDirtyPile = pile;
        game.DirtyWhitePile = Wear("WhitePile", 3, 4, Enums.WearTypes.White, washer.GetComponent<BoxCollider2D>(), washer.DirtyWhite);
        game.DirtyColoredPile = Wear("ColoredPile", 8, 4, Enums.WearTypes.Colored, washer.GetComponent<BoxCollider2D>(), washer.DirtyColored);
        game._handWhite = Hand("HandWhite", 3, 5);
        game._handColoured = Hand("HandColored", 8, 5);
    }
}
