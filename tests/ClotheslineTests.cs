/*
 * Drives the Clothesline scene through scripted pointer steps and checks the printed lines,
 * positions and component state that result. The three step strings build on one another: Hang
 * pegs every cloth, ToRoom then drops each into the room, and ShirtOnBoard lays the shirt on the
 * board. This lets later tests start from a scene already partway played, while positions read
 * back through Play.Pos aim moves at pegs.
 */
using UnityEngine;
using Xunit;

public class ClotheslineTests
{
    /// <summary>
    /// Each cloth is pressed, dragged to its own spot along y 9 (x 3.5, 7.5 and 11.5) and released,
    /// with two-second waits before and after the run.
    /// </summary>
    const string Hang = "wait 2; down Shirt; move 3.5 9; up; down Dress; move 7.5 9; up; down Sock; move 11.5 9; up; wait 2";
    /// <summary>
    /// Shirt passes through (8, 5) on its way to (8, 2), while Dress and Sock go straight there;
    /// the closing three-second wait lets the scene move on to the room.
    /// </summary>
    const string ToRoom = Hang + "; down Shirt; move 8 5; move 8 2; up; down Dress; move 8 2; up; down Sock; move 8 2; up; wait 3";
    /// <summary>
    /// The point (6, 4) is the board, the same point the iron is expected to reach only once a
    /// cloth lies there.
    /// </summary>
    const string ShirtOnBoard = ToRoom + "; down Shirt; move 6 4; up";

    [Fact]
    public void HangingTakingDownIroningAndPuttingAwayShowsTheCompletePopup()
    {
        var o = new Play("Clothesline").File("Clothesline").Out();
        Assert.Contains("log Show\nshow SwipeHint\n", o);
        Assert.Contains("show ScreenHider\nshow Room\nshow Iron\n", o);
        Assert.EndsWith("anim CompletePopup PopupShow\nparticles Particles off\n", o);
    }

    [Fact]
    public void TheLineDriftsLeftAndAClothReleasedShortGoesBack()
    {
        var p = new Play("Clothesline").Do("wait 2");
        Assert.True(Play.Pos("Line0").x < 4f);
        var start = Play.Pos("Shirt");
        p.Do("down Shirt; move 10 6; up; wait 1");
        Assert.Equal(start, Play.Pos("Shirt"));
        Assert.False(Play.Get("Shirt").GetComponent<ClothImg>().complete);
    }

    [Fact]
    public void AClothGrabbedAgainOnItsWayBackStaysOnTheLine()
    {
        var p = new Play("Clothesline").Do("wait 2; down Shirt; move 10 6; up; down Shirt");
        // Moving straight onto Peg0 while the shirt is still returning must still count as hanging
        // it.
        p.Do(FormattableString(Play.Pos("Peg0")) + "; up; wait 1");
        Assert.True(Play.Get("Shirt").GetComponent<ClothImg>().complete);
        Assert.Equal(Play.Pos("Peg0"), Play.Pos("Shirt"));
    }

    [Fact]
    public void AClothGrabbedAgainOnItsWayHomeStaysInTheBasket()
    {
        var p = new Play("Clothesline").Do(Hang + "; down Shirt; move 8 5; up; down Shirt; move 8 2; up; wait 1");
        var shirt = Play.Get("Shirt").GetComponent<ClothTakeOff>();
        Assert.Equal(shirt.startPosBasket, shirt.transform.localPosition);
    }

    [Fact]
    public void TheIronMovesOnlyWhileAClothIsOnTheBoard()
    {
        var p = new Play("Clothesline").Do(ToRoom + "; down Iron; move 6 4");
        // With no cloth on the board the iron stays at (6, 7), although the pointer went to (6,
        // 4).
        Assert.Equal(new Vector3(6, 7, 0), Play.Pos("Iron"));
        p.Do("up; down Shirt; move 6 4; up; down Iron; move 6 4");
        Assert.Equal(new Vector3(6, 4, 0), Play.Pos("Iron"));
    }

    [Fact]
    public void OneClothIsOnTheBoardAtATime()
    {
        var p = new Play("Clothesline").Do(ShirtOnBoard + "; down Dress; move 6 4; up; wait 1");
        Assert.Equal("Shirt", IronBoard.Instance.clothOnBoard.name);
        Assert.NotEqual(new Vector3(6, 4, 0), Play.Pos("Dress"));
    }

    [Fact]
    public void IroningSparklesOnce()
    {
        var p = new Play("Clothesline").Do(ShirtOnBoard + "; down Iron; move 6 4");
        p.Out();
        // Ten more back-and-forth strokes over the board must not repeat the sound or the sparkle
        // counted below.
        for (int i = 0; i < 10; i++) p.Do("move 6.1 4; move 6 4");
        var o = p.Out();
        Assert.Equal(1, Play.Count(o, "sound Game voice4"));
        Assert.Equal(1, Play.Count(o, "particles Shirt on"));
        Assert.Equal("ShirtIroned", Play.Get("Shirt").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void TheOldClothSnapsOntoTheLine()
    {
        var p = new Play("Clothesline").Do("wait 0.1");
        var peg = Play.Get("Peg0").transform;
        // A RectTransform object carrying ClothImgOLD is parented to Peg0 by hand; after a 0.1 s
        // wait it must sit in the basket.
        var old = new GameObject("Old", typeof(RectTransform));
        old.transform.SetParent(peg);
        old.AddComponent<ClothImgOLD>();
        p.Do("wait 0.1");
        Assert.Same(GameClothesline.Instance.basket, old.transform.parent);
        Engine.PointerDown(old, old.transform.position);
        p.Do(FormattableString(peg.position) + "; up");
        Assert.Same(peg, old.transform.parent);
        Assert.True(peg.parent.GetComponent<TargetCloth>().complete);
    }

    /// <summary>
    /// Invariant formatting keeps a dot as the decimal mark whatever the current culture, matching
    /// the dot the hand-written steps use.
    /// </summary>
    static string FormattableString(Vector3 v) { return System.FormattableString.Invariant($"move {v.x} {v.y}"); }
}
