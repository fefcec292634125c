/*
 * Checks sock pairing in the Socks scene by dragging one sock to a position, then reading the
 * printed output, sprite names and GameSocks state. Drop formats the coordinates with the
 * invariant culture, so the decimal separator in commands is always '.'.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SocksTests
{
    static void Drop(Play p, int sock, Vector3 at)
    {
        p.Do(System.FormattableString.Invariant($"down Sock{sock}; move {at.x} {at.y}; up"));
    }

    [Fact]
    public void CollectingEveryPairShowsTheCompletePopup()
    {
        var p = new Play("Socks").Do("wait 1.6");
        // Sock 2i+1 is dropped on Sock 2i+2, so i from 0 to 9 pairs Sock1 with Sock2, up to Sock19
        // with Sock20.
        for (int i = 0; i < 10; i++) Drop(p, 2 * i + 1, Play.Pos("Sock" + (2 * i + 2)));
        p.Do("wait 1.1");
        var o = p.Out();
        Assert.Contains("hide Sock20", o);
        Assert.EndsWith("anim CompletePopup PopupShow\n", o);
        Assert.Equal("collected9", Play.Get("Sock19").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void ASockOnAnotherPairOrShortOfItsTwinIsNotCollected()
    {
        var p = new Play("Socks").Do("wait 0.1");
        var twin = Play.Pos("Sock2");
        // Takes the first of Sock3 to Sock20 that lies farther than GameSocks.distance from Sock2.
        string other = Enumerable.Range(3, 18).Select(i => "Sock" + i)
            .First(s => Vector3.Distance(Play.Pos(s), twin) > GameSocks.Instance.distance);
        Drop(p, 1, Play.Pos(other));
        // A drop 1.2 units right of the twin is expected to fall short of pairing.
        Drop(p, 1, twin + new Vector3(1.2f, 0, 0));
        Assert.True(Play.Get("Sock2").activeSelf && Play.Get(other).activeSelf);
        Assert.Equal("lying0", Play.Get("Sock1").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal(0, GameSocks.Instance.progres);
    }

    [Fact]
    public void TheSamePairReportedTwiceDoesNotCompleteTheGame()
    {
        var p = new Play("Socks");
        // Ten reports of pair 0 must not count as ten different pairs.
        for (int i = 0; i < 10; i++) GameSocks.Instance.PairCompleted(0);
        p.Do("wait 2");
        Assert.DoesNotContain("CompletePopup", p.Out());
    }
}
