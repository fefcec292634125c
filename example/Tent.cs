/*
 * Sets up the tent scene around one Tent component fed through many fields. Eleven draggable props
 * named by their id each get a CanvasGroup and begin, drag and end triggers. Props 0 to 4 sit
 * under Props and the rest under the hidden Step2. Five rows of four objects at the spot positions
 * hold hit spots, sticks, cross sticks and their shadows, and a row of nails is added too. Two
 * index-aligned ten-entry guide arrays list props and target objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject[] Row(string prefix, float y, bool active, System.Func<int, float> x)
    {
        // Always makes four objects, named prefix0 to prefix3, all at height y.
        return Enumerable.Range(0, 4).Select(i => Img(prefix + i, x(i), y, active: active)).ToArray();
    }

    static void Tent()
    {
        GameGui();
        var tent = Obj("Tent").AddComponent<Tent>();
        tent.audio = Voice(tent.gameObject);
        tent.Sounds = Clips("sound", 6);
        tent.ParentObj = Obj("DragLayer");
        var props = Obj("Props");
        // What the second step uses waits under Step2, which shows when the mat goes down.
        var step2 = tent.Step2 = Img("Step2", 10, 6, active: false);
        float[] spots = { 4, 8, 12, 16 };
        // Ids as Tent reads them: 0 and 1 sticks, 2 hammer, 3 nails, 4 mat, 5 and 6 sticks for the
        // fire, 7 meat, 8 and 9 the cooked pieces, 10 the stone.
        float[] px = { 2, 4, 8, 6, 10, 12, 13, 14, 10, 11, 16 };
        float[] py = { 10, 10, 10, 10, 10, 10, 10, 10, 7, 7, 10 };
        tent.PropsArr = Enumerable.Range(0, 11).Select(id =>
        {
            // Props 0 to 4 go under Props; props 5 to 10 go under Step2, which starts inactive.
            var prop = Img(id.ToString(), px[id], py[id], id < 5 ? props : step2);
            prop.AddComponent<CanvasGroup>();
            var trigger = prop.AddComponent<EventTrigger>();
            // Ids below 7 end their drags with OnEndDrag. Ids 7 to 10 (meat, cooked pieces, stone)
            // end with FryEndDrag.
            UnityAction end = id < 7 ? tent.OnEndDrag : tent.FryEndDrag;
            // Only BeginDrag tells Tent which prop was picked up; Drag and EndDrag pass nothing.
            trigger.triggers.Add(Entry(EventTriggerType.BeginDrag, () => tent.OnBeginDrag(prop)));
            trigger.triggers.Add(Entry(EventTriggerType.Drag, tent.OnDrag));
            trigger.triggers.Add(Entry(EventTriggerType.EndDrag, end));
            return prop;
        }).ToArray();
        // The cooked pieces, ids 8 and 9, start invisible and neither take input nor block
        // raycasts.
        tent.FinalFryMeat = new[] { tent.PropsArr[8], tent.PropsArr[9] };
        foreach (var piece in tent.FinalFryMeat)
        {
            var group = piece.GetComponent<CanvasGroup>();
            group.alpha = 0f;
            group.interactable = group.blocksRaycasts = false;
        }
        tent.BeforeFryMeat = tent.PropsArr[7];

        // With spots, the four items land at x 4, 8, 12 and 16; the cross rows add 0.3 to each.
        tent.HitArr = Row("Spot", 4, true, i => spots[i]);
        tent.StickAnimArr = Row("Stick", 4.5f, false, i => spots[i]);
        tent.StickAnimArr1 = Row("CrossStick", 4.5f, false, i => spots[i] + 0.3f);
        tent.WhiteShadowArr = Row("Shadow", 4, true, i => spots[i]);
        tent.WhiteShadowArr1 = Row("CrossShadow", 4, true, i => spots[i] + 0.3f);
        foreach (var go in tent.StickAnimArr.Concat(tent.StickAnimArr1).Concat(tent.WhiteShadowArr).Concat(tent.WhiteShadowArr1))
        {
            go.AddComponent<Animator>();
        }
        tent.NailsArr = Row("Nail", 5, false, i => spots[i]);
        foreach (var nail in tent.NailsArr)
        {
            // Every nail is renamed "0", replacing the Nail0 to Nail3 names Row gave them.
            nail.name = "0";
        }
        tent.NailsSpr = new[] { new Sprite("Nail"), new Sprite("NailHammered") };
        tent.AnimCheckArr = new bool[4];
        tent.AnimCheckArr1 = new bool[4];

        tent.FinalTent = Img("FinalTent", 10, 5, active: false);
        tent.FloorMat = Img("FloorMat", 10, 3, active: false);
        tent.ArrowAnim = Img("GuideHand", 0, 0, active: false);
        tent.ArrowAnim1 = Img("OpenHint", 18, 9, active: false);
        var open = Btn("OpenTent", 18, 8, () =>
        {
            tent.FinalTent.SetActive(true);
            tent.ArrowAnim1.SetActive(false);
            tent.PlaySnd();
            tent.ShowArrow();
        });
        tent.OpententBtn = open.gameObject;
        var openGroup = tent.OpententBtn.AddComponent<CanvasGroup>();
        // The open button exists from the start, but its CanvasGroup keeps it from being clicked
        // or hit.
        openGroup.interactable = openGroup.blocksRaycasts = false;

        tent.StickBeforeFire = new[] { Img("FireStick0", 3.5f, 4.5f, step2, false), Img("FireStick1", 4.5f, 4.5f, step2, false) };
        tent.FryStick = Img("FryStick", 10, 7, step2);
        tent.StickMeat = Img("StickMeat", 10, 7, step2, false);
        tent.BeforeCook = new[] { Img("RawMeat0", 10, 7, step2), Img("RawMeat1", 11, 7, step2) };
        foreach (var raw in tent.BeforeCook)
        {
            raw.AddComponent<CanvasGroup>();
        }
        tent.StoneAnim = Img("Spark", 14, 6, step2, false);
        tent.FirePart = Img("Fire", 12, 5, step2, false);
        tent.Plate = Img("Plate", 18, 6, step2);
        tent.PlateFryMeat = new[] { Img("PlateMeat0", 17.8f, 6, step2, false), Img("PlateMeat1", 18.2f, 6, step2, false) };
        tent.FinalPart = Img("FinalPart", 10, 6, active: false);
        // Next starts hidden and returns to Menu through the GUIManager instance.
        tent.NextBtn = Btn("Next", 18, 1, () => GUIManager.Instance.SwitchToScene("Menu"), active: false).gameObject;
        GameObject[] p = tent.PropsArr;
        // Entries are aligned by index. Sticks 0 and 1, nails, hammer, the mat twice and fire
        // stick 5 pair with spot 0. Then the meat pairs with the fry stick, cooked piece 8 with
        // the plate, and the stone with the spark.
        tent.GuideObjArr1 = new[] { p[0], p[1], p[3], p[2], p[4], p[4], p[5], p[7], p[8], p[10] };
        tent.GuideObjArr2 = new[] { tent.HitArr[0], tent.HitArr[0], tent.HitArr[0], tent.HitArr[0], tent.HitArr[0],
            tent.HitArr[0], tent.HitArr[0], tent.FryStick, tent.Plate, tent.StoneAnim };
    }

    static EventTrigger.Entry Entry(EventTriggerType id, UnityAction call)
    {
        var entry = new EventTrigger.Entry { eventID = id };
        // The event data is dropped, so handlers receive no pointer information.
        entry.callback.AddListener(data => call());
        return entry;
    }
}
