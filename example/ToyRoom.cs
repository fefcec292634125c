/*
 * Assembles the toy room scene. It has eight start points under an AllStartPoints parent, and a
 * shelf, a toy box and a basket, each with a point component. Two books, two toys and two clothing
 * items follow, then the bed covers, the pillow and the broom. Item places every book, toy and
 * cloth at the origin with an Animation attached; none of them is moved here. Books, toys,
 * clothes, pillow and broom all get speed 20 and distance 1.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static T Item<T>(string name) where T : Component
    {
        var item = Img(name, 0, 0).AddComponent<T>();
        item.gameObject.AddComponent<Animation>();
        return item;
    }

    static void ToyRoom()
    {
        var game = Game<GameToyRoom>(10, () => GameToyRoom.Instance.HideHelper());
        var points = Obj("StartPoints").AddComponent<AllStartPoints>();
        for (int i = 0; i < 8; i++)
        {
            // Start points run from x 2 to x 16 in steps of 2, at height 2.
            Add<StartPoint>("Start" + i, 2 + 2 * i, 2, points.gameObject);
        }
        var shelf = Img("Shelf", 4, 10).AddComponent<PointBook>();
        shelf.gameObject.AddComponent<Animation>();
        shelf.point = Obj("ShelfSpot", 4, 10.5f);
        var box = Obj("ToyBox", 10, 10).AddComponent<PointToy>();
        // Both toy box images start active, whereas the basket's opened image starts hidden.
        box.clothedDoor = Img("BoxClosed", 10, 10);
        box.openedDoor = Img("BoxOpened", 10, 10);
        // The toy box starts with an empty list.
        box.toyInBox = new List<GameObject>();
        var basket = Obj("Basket", 16, 10).AddComponent<PointClothes>();
        basket.ClosedImage = Img("BasketClosed", 16, 10);
        basket.OpenedImage = Img("BasketOpened", 16, 10, active: false);
        foreach (var name in new[] { "Book0", "Book1" })
        {
            var book = Item<TRBook>(name);
            book.onShelve = new Sprite(name + "Side");
            book.outShelve = new Sprite(name + "Front");
            book.speed = 20f;
            book.distance = 1f;
        }
        foreach (var name in new[] { "Ball", "Bear" })
        {
            var toy = Item<TRToy>(name);
            toy.speed = 20f;
            toy.distance = 1f;
        }
        foreach (var name in new[] { "Tshirt", "Pants" })
        {
            var cloth = Item<TRCloth>(name);
            cloth.speed = 20f;
            cloth.distance = 1f;
        }
        var bed = Obj("Bed", 10, 6).AddComponent<BedCover>();
        bed.cover = new List<GameObject> { Img("Cover0", 10, 6), Img("Cover1", 10, 6), Img("Cover2", 10, 6) };
        // DragCover's event is created here before the bed's CoverPressed is added as its
        // listener. The three covers are stacked at the same spot.
        bed.gameObject.AddComponent<DragCover>().OnDrag = new UnityEngine.Events.UnityEvent();
        bed.GetComponent<DragCover>().OnDrag.AddListener(bed.CoverPressed);
        var pillow = Img("Pillow", 18, 6).AddComponent<TRPilow>();
        pillow.sPilow = Sprites("pillow", 3).ToList();
        pillow.target = Obj("PillowSpot", 12, 6);
        pillow.distance = 1f;
        pillow.speed = 20f;
        // The pillow's PillowPressed runs on a Button click.
        pillow.gameObject.AddComponent<Button>().onClick.AddListener(pillow.PillowPressed);
        var broom = Img("Broom", 18, 2).AddComponent<TRBroom>();
        broom.gameObject.AddComponent<Animation>();
        broom.targetDirt = Img("Dirt", 5, 5);
        broom.targetStart = Obj("BroomStart", 18, 2);
        broom.distance = 1f;
        broom.speed = 20f;
        broom.dirtColor = Color.white;
        broom.dirtDelta = 0.1f;
    }
}
