/*
 * Checks the ToyRoom scene: sorting six items onto three drop spots, making the bed, pressing the
 * pillow twice and sweeping with the broom. It also checks steps taken too early or repeated. Sort
 * and Bed are reusable command strings; Bed drags Bed twice before placing Pillow.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ToyRoomTests
{
    const string Sort = "down Book0; move 4 10; up; down Book1; move 4 10; up; down Ball; move 10 10; up; down Bear; move 10 10; up; "
        + "down Tshirt; move 16 10; up; down Pants; move 16 10; up";
    const string Bed = "down Bed; move 10 7; up; down Bed; move 10 7; up; down Pillow; move 12 6; up";

    [Fact]
    public void SortingMakingTheBedAndSweepingShowsTheCompletePopup()
    {
        var o = new Play("ToyRoom").File("ToyRoom").Out();
        Assert.Contains("sound Game voice5", o);
        Assert.Contains("anim Broom BroomEnter", o);
        Assert.EndsWith("anim CompletePopup PopupShow\nparticles Particles off\n", o);
        Assert.Equal(0f, Play.Get("Dirt").GetComponent<UnityEngine.UI.Image>().color.a);
    }

    [Fact]
    public void EachStartPointTakesOneItemAndAnItemDroppedShortGoesBack()
    {
        var p = new Play("ToyRoom");
        // Each item must sit on its own StartPoint, and exactly six points start out non-empty.
        var items = new[] { "Book0", "Book1", "Ball", "Bear", "Tshirt", "Pants" }.Select(Play.Pos).ToList();
        var points = Object.FindObjectsOfType<StartPoint>();
        Assert.Equal(6, items.Distinct().Count());
        Assert.All(items, i => Assert.Contains(points, s => s.transform.position.Equals(i)));
        Assert.Equal(6, points.Count(s => !s.empty));
        var ball = Play.Pos("Ball");
        // A drop at 7 7 is expected to miss every target, so after a wait of 1 the ball is back
        // where it started.
        p.Do("down Ball; move 7 7; up; wait 1");
        Assert.Equal(ball, Play.Pos("Ball"));
    }

    [Fact]
    public void TheCoverAnswersOnlyOnceSortingIsDoneAndAnEarlyCloseKeepsTheProgress()
    {
        // Bed is dragged before sorting is done, so Cover1 must not appear yet.
        var p = new Play("ToyRoom").Do("tap HelperBack; down Bed; move 10 7; up");
        Assert.DoesNotContain("show Cover1", p.Out());
        p.Do(Sort + "; wait 4");
        // After sorting and a wait of 4, progres is 1 and the next Bed drag swaps Cover0 for
        // Cover1.
        Assert.Equal(1, GameToyRoom.Instance.progres);
        p.Do("down Bed; move 10 7; up");
        Assert.Contains("hide Cover0\nshow Cover1\n", p.Out());
    }

    [Fact]
    public void ThePillowTakesTwoPresses()
    {
        var p = new Play("ToyRoom").Do("tap HelperBack; " + Sort + "; " + Bed + "; tap Pillow");
        var pillow = Play.Get("Pillow").GetComponent<UnityEngine.UI.Image>();
        Assert.Equal("pillow1", pillow.sprite.name);
        // After the first press, the sprite is pillow1 and progres is 3.
        Assert.Equal(3, GameToyRoom.Instance.progres);
        p.Out();
        p.Do("tap Pillow");
        Assert.Equal("pillow2", pillow.sprite.name);
        Assert.Contains("anim Broom BroomEnter", p.Out());
    }

    [Fact]
    public void TheGameCompletesOnce()
    {
        var p = new Play("ToyRoom").Do("tap HelperBack; " + Sort + "; " + Bed + "; tap Pillow; tap Pillow; down Broom");
        // Twelve short strokes of 0.1 along x sweep with the broom, more than enough for
        // completion to be reached.
        for (int i = 0; i < 12; i++) p.Do("move 5 5; move 5.1 5");
        p.Do("up; wait 2");
        var o = p.Out();
        // Count matches whole lines, so each completion line must appear exactly once despite the
        // extra strokes.
        Assert.Equal(1, Play.Count(o, "sound Game voice7"));
        Assert.Equal(1, Play.Count(o, "anim CompletePopup PopupShow"));
    }
}
