/*
 * Plays the Flowers scene through scripted steps and checks popup order, animation counts and
 * object positions. Dig leaves two of the three holes dug, so the stage test can show progres
 * holding at 1 until the hole at x 15 is dug too.
 */
using UnityEngine;
using Xunit;

public class FlowerTests
{
    /// <summary>
    /// Holes at x 5 and x 10 are dug, each followed by a four-second wait for the paddle to finish
    /// and return.
    /// </summary>
    const string Dig = "wait 3.6; down Paddle; move 5 3; up; wait 4; down Paddle; move 10 3; up; wait 4";

    [Fact]
    public void DiggingSowingFillingAndWateringShowsTheCompletePopup()
    {
        var o = new Play("Flowers").File("Flowers").Out();
        Assert.Contains("anim Can SprinkleEnterScene", o);
        Assert.Equal(3, Play.Count(o, "anim Paddle PaddleFillHole"));
        Assert.EndsWith("anim CompletePopup PopupShow\nparticles Particles off\n", o);
        Assert.Equal(new Vector3(2, 8, 0), Play.Pos("Can"));
    }

    [Fact]
    public void ClosingTheHelperBringsThePaddleAtOnce()
    {
        var p = new Play("Flowers").Do("wait 0.6; tap HelperBack");
        Assert.Contains("anim Paddle PaddleEnterScene", p.Out());
        p.Do("wait 4");
        Assert.DoesNotContain("PaddleEnterScene", p.Out());
    }

    [Fact]
    public void AHoleIsWorkedOnceAStage()
    {
        var p = new Play("Flowers").Do("wait 3.6; down Paddle; move 5 3; up; wait 4; down Paddle; move 5 3; up; wait 1");
        Assert.Equal(1, Play.Count(p.Out(), "anim Paddle PaddleDigHole"));
        // Digging the same hole twice plays the dig animation once, and the paddle is back at (18,
        // 6) afterward.
        Assert.Equal(new Vector3(18, 6, 0), Play.Pos("Paddle"));
    }

    [Fact]
    public void AStageMovesOnOnlyWhenEveryHoleHasReachedIt()
    {
        var p = new Play("Flowers").Do(Dig);
        Assert.Equal(1, GameFlower.Instance.progres);
        Assert.DoesNotContain("BagEnterScene", p.Out());
        p.Do("down Paddle; move 15 3; up; wait 1");
        Assert.Equal(2, GameFlower.Instance.progres);
        Assert.Contains("anim Bag2 BagEnterScene", p.Out());
    }

    [Fact]
    public void AFlowerGrowsOnlyWhileTheCanIsOverItAndTheCanGoesBack()
    {
        var p = new Play("Flowers").Do("wait 1; down Can; move 5 8; wait 0.3");
        float grown = Play.Get("Flower0").transform.localScale.x;
        // After 0.3 s under the can the first flower is partway grown, while the second, not under
        // it, stays at scale 0; moving away or releasing freezes the size.
        Assert.InRange(grown, 0.1f, 0.9f);
        Assert.Equal(0f, Play.Get("Flower1").transform.localScale.x);
        p.Do("move 12.5 8; wait 0.5");
        Assert.Equal(grown, Play.Get("Flower0").transform.localScale.x);
        p.Do("up; wait 1");
        Assert.Equal(new Vector3(2, 8, 0), Play.Pos("Can"));
        Assert.Equal(grown, Play.Get("Flower0").transform.localScale.x);
    }
}
