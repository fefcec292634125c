/*
 * Plays the Laundry and Cleaning scenes through scripted steps and checks printed lines, positions
 * and counters. In Laundry, items are dropped on baskets at (3, 2) or (8, 2), a wrong basket sends
 * them back, and piles are then dragged to the washer. In Cleaning, the vacuum is held over dirt
 * while its alpha and the game's progress count are watched.
 */
using UnityEngine;
using Xunit;

public class LaundryTests
{
    /// <summary>
    /// Sorts three of the items and leaves BlueJeans unsorted, which the pile-locking test relies
    /// on.
    /// </summary>
    const string SortThree = "wait 4; down WhiteShirt; move 3 2; up; wait 1; down WhiteTowel; move 3 2; up; wait 1; down RedDress; move 8 2; up; wait 1";

    [Fact]
    public void TheRoundPlaysThroughToTheCompletePopup()
    {
        var o = new Play("Laundry").File("Laundry").Out();
        Assert.Equal(1, Play.Count(o, "anim SuccessPopup PopupShow"));
        Assert.Contains("anim Washer Washing\nsound Washer WasherWork\n", o);
        Assert.EndsWith("particles Particles on\nhide DoorOpened\nshow DoorClosed\nsound Game voice20\nanim CompletePopup PopupShow\nparticles Particles off\n", o);
        Assert.Equal(new Vector3(12, 1, 0), Play.Pos("CleanWhite"));
    }

    [Fact]
    public void TheWrongDetergentFailsTheWash()
    {
        // Keeps the recorded steps only up to the coloured pile and swaps in the other bottle, so
        // the white wash runs with the wrong detergent.
        var o = new Play("Laundry").File("Laundry", t => t.Substring(0, t.IndexOf("down ColoredPile")).Replace("WhiteBottle", "ColoredBottle")).Out();
        Assert.Contains("anim FailurePopup PopupShow", o);
        Assert.DoesNotContain("SuccessPopup", o);
    }

    [Fact]
    public void AnItemOnTheWrongBasketGoesBack()
    {
        var p = new Play("Laundry").Do("wait 4; down WhiteShirt; move 8 2; up; wait 1");
        Assert.Contains("sound DirtyPile voice22", p.Out());
        // The rejected shirt returns to its start at (2, 10) and stays active, unlike a sorted
        // item, which ends inactive.
        Assert.Equal(new Vector3(2, 10, 0), Play.Pos("WhiteShirt"));
        Assert.True(Play.Get("WhiteShirt").activeSelf);
    }

    [Fact]
    public void AnItemGrabbedAgainOnItsWayBackStillGoesOnTheBasket()
    {
        new Play("Laundry").Do("wait 4; down WhiteShirt; move 8 2; up; down WhiteShirt; move 3 2; up; wait 1");
        Assert.False(Play.Get("WhiteShirt").activeSelf);
    }

    [Fact]
    public void ThePilesStayLockedUntilBothListsAreEmpty()
    {
        var p = new Play("Laundry").Do(SortThree);
        p.Out();
        // With one item still unsorted, the pile snaps back to (3, 4) and no door line appears.
        p.Do("down WhitePile; move 15 5; up; wait 1");
        Assert.DoesNotContain("DoorOpened", p.Out());
        Assert.Equal(new Vector3(3, 4, 0), Play.Pos("WhitePile"));
        p.Do("down BlueJeans; move 8 2; up; wait 1; down WhitePile; move 15 5; up; wait 1");
        Assert.Contains("show WhiteInWasher\nhide WhitePile\n", p.Out());
    }
}

public class CleaningTests
{
    [Fact]
    public void VacuumingEveryDirtShowsTheCompletePopup()
    {
        var o = new Play("Cleaning").File("Cleaning").Out();
        Assert.Contains("anim Wardrobe ShkafRemoveFromScene", o);
        Assert.EndsWith("particles Particles on\nanim Wardrobe ShkafEnterToScene\nanim CompletePopup PopupShow\nparticles Particles off\n", o);
    }

    [Fact]
    public void DirtFadesOnlyWhileTheVacuumIsOverItAndCountsOnce()
    {
        var p = new Play("Cleaning").Do("wait 2; down Vacuum; move 2 3; wait 0.2");
        var dirt = Play.Get("Dirt0").GetComponent<VacuumDirt>();
        // After 0.2 s the dirt is partly faded, and its Image alpha must equal that value.
        float alf = dirt.alf;
        Assert.InRange(alf, 0.1f, 0.9f);
        Assert.Equal(alf, Play.Get("Dirt0").GetComponent<UnityEngine.UI.Image>().color.a);
        p.Do("move 10 8; wait 0.5");
        Assert.Equal(alf, dirt.alf);
        p.Do("move 2 3; wait 1");
        Assert.True(dirt.complete);
        // A second pass over finished dirt must not count again, and the neighbouring Dirt1 is
        // untouched at alpha 1.
        p.Do("move 2.1 3; wait 1; up; wait 1");
        Assert.Equal(1, GameClean.Instance.progres);
        Assert.Equal(1f, Play.Get("Dirt1").GetComponent<VacuumDirt>().alf);
    }

    [Fact]
    public void AVacuumLetGoOverDirtStopsCleaningIt()
    {
        var p = new Play("Cleaning").Do("wait 2; down Vacuum; move 2.1 3.1; up; wait 1");
        var dirt = Play.Get("Dirt0").GetComponent<VacuumDirt>();
        // Releasing over dirt leaves it partly faded and uncounted; grabbing the vacuum again
        // finishes it.
        Assert.InRange(dirt.alf, 0.5f, 0.99f);
        Assert.Equal(0, GameClean.Instance.progres);
        p.Do("down Vacuum; move 2 3; wait 1");
        Assert.Equal(1, GameClean.Instance.progres);
    }

    [Fact]
    public void AVacuumGrabbedAgainOnItsWayBackStaysWithThePointer()
    {
        new Play("Cleaning").Do("wait 2; down Vacuum; move 10 6; up; down Vacuum; move 10 6; wait 0.5");
        Assert.Equal(new Vector3(10, 6, 0), Play.Pos("Vacuum"));
    }

    [Fact]
    public void ThePopupComesAtTheEleventhStepAndNotBefore()
    {
        var p = new Play("Cleaning").Do("wait 2");
        // The popup needs eleven SetComplete calls: ten give no popup after two seconds, and the
        // eleventh shows it within 1.1 s.
        for (int i = 0; i < 10; i++) GameClean.Instance.SetComplete();
        p.Do("wait 2");
        Assert.DoesNotContain("CompletePopup", p.Out());
        GameClean.Instance.SetComplete();
        p.Do("wait 1.1");
        Assert.Contains("anim CompletePopup PopupShow", p.Out());
    }
}
