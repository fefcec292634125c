/*
 * Checks the Tent scene's ordering rules: sticks, cross stick, nails, the open tent, the mat and
 * the cooking step. It uses the scripted file as well as short command runs that break the order.
 * Objects are addressed by their scene names, such as "0", "1", "3" and "10".
 */
using UnityEngine;
using Xunit;

public class TentTests
{
    [Fact]
    public void PitchingTheTentAndCookingShowsTheFinalPart()
    {
        var o = new Play("Tent").File("Tent").Out();
        Assert.Contains("show FinalTent", o);
        Assert.Contains("show Fire", o);
        Assert.EndsWith("show PlateMeat1\nshow FinalPart\nshow Next\n", o);
        // The precision argument 1 compares the alpha to one decimal place.
        Assert.Equal(1f, Play.Get("9").GetComponent<CanvasGroup>().alpha, 1);
    }

    [Fact]
    public void TheGuideHandHidesWhenADragBegins()
    {
        var p = new Play("Tent").Do("wait 0.5");
        // After half a second, the guide hand is away from object 0's position.
        Assert.NotEqual(Play.Pos("0"), Play.Pos("GuideHand"));
        p.Do("down 0; move 3 8");
        Assert.Contains("hide GuideHand", p.Out());
    }

    [Fact]
    public void ASecondStickGoesOnlyWhereTheFirstStands()
    {
        var p = new Play("Tent").Do("down 1; move 4 4; up");
        // Placing stick 1 while stick 0 is not standing prints nothing about CrossStick0.
        Assert.DoesNotContain("CrossStick0", p.Out());
        p.Do("down 0; move 4 4; up; down 1; move 4 4; up");
        Assert.Contains("show CrossStick0", p.Out());
        // Stick 1 settles at 4 10, not at 4 4 where the pointer was released.
        Assert.Equal(new Vector3(4, 10, 0), Play.Pos("1"));
    }

    [Fact]
    public void NailsGoOnlyWhereBothSticksStand()
    {
        // With only stick 0 standing, dropping object 3 at the spot leaves nails[0] inactive.
        var p = new Play("Tent").Do("down 0; move 4 4; up; down 3; move 4 4; up");
        var nails = Play.One<Tent>().NailsArr;
        Assert.False(nails[0].activeSelf);
        p.Do("down 1; move 4 4; up; down 3; move 4 4; up");
        Assert.True(nails[0].activeSelf);
        Assert.False(nails[1].activeSelf);
    }

    [Fact]
    public void NothingOfTheCookingStepBeforeTheMatAndABlowOnABareSpotHammersNothing()
    {
        // "down 10" fails because 10 is not showing. The four drags of object 2 along y 4 must
        // leave every nail still named "0".
        var p = new Play("Tent").Do("down 10; down 2; move 4 4; up; down 2; move 8 4; up; down 2; move 12 4; up; down 2; move 16 4; up");
        Assert.Contains("error: nothing named 10 is showing", p.Out());
        Assert.All(Play.One<Tent>().NailsArr, n => Assert.Equal("0", n.name));
        Assert.False(Play.Get("OpenTent").GetComponent<CanvasGroup>().blocksRaycasts);
    }

    [Fact]
    public void TheMatGoesOnlyOnceTheTentIsOpen()
    {
        var p = new Play("Tent").Do("tap OpenTent; down 4; move 8 4; up");
        Assert.False(Play.Get("FinalTent").activeSelf);
        Assert.False(Play.Get("FloorMat").activeSelf);
        // Runs the scripted file up to, but not including, its first "down 4", so the tent is open
        // and the mat drop is still to come.
        p.File("Tent", t => t.Substring(0, t.IndexOf("down 4")));
        Assert.True(Play.Get("FinalTent").activeSelf);
        p.Do("down 4; move 8 4; up");
        Assert.True(Play.Get("FloorMat").activeSelf && Play.Get("Step2").activeSelf);
    }
}
