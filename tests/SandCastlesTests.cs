/*
 * Checks the SandCastles scene three ways: through its scripted playthrough, by driving
 * PhaseHandler by hand, and through partial command runs. ToWalls is a shared command prefix that
 * ends with the pointer still held at 3 3, so tests can keep moving it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class SandCastlesTests
{
    const string ToWalls = "wait 2; down 3 3; move 3 3; move 8 3; move 3 3; move 8 3; move 3 3; move 8 3; move 3 3; move 8 3; up; "
        + "down 12 8; move 12 8; move 16 8; up; down 3 3";

    [Fact]
    public void ThePhasesReachTheDecorationsEachEndedOnce()
    {
        var p = new Play("SandCastles").File("SandCastles");
        Assert.EndsWith("look Shell1 active=True pos=5 5 sprite=Shell alpha=1\n", p.Out());
        var phases = SandCastlesManager.Instance.phaseHandler;
        p.Do("wait 1");
        Assert.Equal(4, phases.currentPhase);
        // Phases 0 to 3 have ended and the fifth, index 4, is now current.
        Assert.Equal(new[] { true, true, true, true, false }, phases.phases.Select(x => x.ended));
        p.Do("tap Shell1");
        Assert.Null(Play.Get("Shell1"));
    }

    [Fact]
    public void ThePhaseHandlerRunsTheCurrentPhaseEachFrameResetsOnceItHasEndedAndMovesOn()
    {
        int first = 0, second = 0, resets = 0;
        // A bare handler with phases built in code lets the test count each onCurrent and onReset
        // call.
        var handler = new SandCastlesManager.PhaseHandler { onReset = new UnityEvent() };
        handler.onReset.AddListener(() => resets++);
        foreach (UnityAction a in new UnityAction[] { () => first++, () => second++ })
        {
            // Each phase's current starts as its own index in the list; the test later changes
            // phase 0's value.
            var phase = new SandCastlesManager.PhaseHandler.Phase { current = handler.phases.Count, onCurrent = new UnityEvent() };
            phase.onCurrent.AddListener(a);
            handler.phases.Add(phase);
        }
        // Two Update calls run only the first phase's onCurrent, once per call.
        handler.Update();
        handler.Update();
        Assert.Equal((2, 0, 0), (first, second, resets));
        // After EndPhase, the next Update runs the second phase instead of the first.
        handler.EndPhase();
        handler.Update();
        Assert.Equal((2, 1, 0), (first, second, resets));
        // Setting phase 0's current to 1 makes the next Update run the second phase and fire
        // onReset once, taking the counts from (2, 1, 0) to (2, 2, 1).
        handler.phases[0].current = 1;
        handler.Update();
        Assert.Equal((2, 2, 1), (first, second, resets));
    }

    [Fact]
    public void AWallNeedsFourSandCarryingHits()
    {
        // One hit at 11 4 after ToWalls leaves LeftWall0 inactive.
        var p = new Play("SandCastles").Do(ToWalls + "; move 11 4");
        Assert.False(Play.Get("LeftWall0").activeSelf);
        p.Do("move 3 3; move 11 4; move 3 3; move 11 4; move 3 3; move 11 4");
        Assert.True(Play.Get("LeftWall2").activeSelf && Play.Get("LeftWall4").activeSelf);
        Assert.False(Play.Get("Right").activeSelf);
        // Ending with two moves to 11 4 in a row, the left wall pieces give way to Right and the
        // handler reaches phase 1.
        p.Do("move 3 3; move 11 4; move 11 4");
        Assert.False(Play.Get("LeftWall4").activeSelf);
        Assert.True(Play.Get("Right").activeSelf);
        Assert.Equal(1, SandCastlesManager.Instance.phaseHandler.currentPhase);
    }

    [Fact]
    public void TheCupsFillIsSpentOnTheFirstPalisadeItTouches()
    {
        // The file runs up to its first "move 5 10". Then a single sweep across both palisades
        // builds only the first one and reaches phase 3.
        var p = new Play("SandCastles").File("SandCastles", t => t.Substring(0, t.IndexOf("move 5 10"))).Do("move 5 10; move 7 10");
        Assert.True(Play.Get("Palisade0Built").activeSelf);
        Assert.False(Play.Get("Palisade1Built").activeSelf);
        Assert.Equal(3, SandCastlesManager.Instance.phaseHandler.currentPhase);
    }
}
