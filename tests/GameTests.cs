/*
 * xUnit tests drive Program frame by frame with the same text lines a user would type, and compare
 * the state line it returns. Program, Input, Time and PlayerPrefs keep their state in static
 * fields shared by all tests, so the assembly attribute turns off parallel runs. Each test first
 * resets input and builds a scene through the local Load. Key presses count only on the frame a
 * word appears after being absent, which is why empty frames sit between repeated presses.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Lets go of every key and of the mouse at (0, 0) before the scene is built.
    private static void Load(string scene)
    {
        Input.SetFrame(new string[0], false, new Vector3(0, 0, 0));
        // Called twice so that both the previous and the current key sets are empty and the mouse
        // sits at (0, 0) in both frames. That way no key held at the end of the last test reads as
        // newly pressed, and the first mouse delta starts from 0.
        Input.SetFrame(new string[0], false, new Vector3(0, 0, 0));
        Program.Load(scene);
    }

    [Fact]
    public void MenuArrowsMoveTheHighlightAndZPressesIt()
    {
        Load("menu");
        Assert.Equal("r 1 l 0 bar 1 highlighted Button3", Program.Frame("down"));
        // The empty frame releases "down", so the next "down" counts as a new press.
        Program.Frame("");
        Assert.Equal("r 2 l 0 bar 0 highlighted Button5", Program.Frame("down"));
        Assert.Equal("r 2 l 1 bar 0 highlighted Button6", Program.Frame("right"));
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Program.Frame("z");
        Assert.Equal("chosen Button6" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void MenuStaysAtItsEdgesAndMovesOncePerPress()
    {
        Load("menu");
        Assert.Equal("r 0 l 0 bar 1 highlighted Button1", Program.Frame("left"));
        Assert.Equal("r 0 l 0 bar 1 highlighted Button1", Program.Frame("up"));
        Program.Frame("down");
        // Holding "down" for a second frame does not count as a new press.
        Assert.Equal("r 1 l 0 bar 1 highlighted Button3", Program.Frame("down"));
        Program.Frame("");
        Program.Frame("down");
        Program.Frame("");
        Assert.Equal("r 3 l 0 bar 0 highlighted Button7", Program.Frame("down"));
        Program.Frame("");
        Assert.Equal("r 3 l 0 bar 0 highlighted Button7", Program.Frame("down"));
    }

    [Fact]
    public void SteeringAddsTheDragUpToMaxSpeedForOneSecond()
    {
        Load("player");
        // Sets the mouse baseline; later deltas are measured from (0, 0).
        Program.Frame("mouse 0 0");
        Assert.Equal("velocity (15, 0) canJump False", Program.Frame("mouse 10 0"));
        Assert.Equal("velocity (20, 0) canJump False", Program.Frame("mouse 20 0"));
        Assert.Equal("velocity (-7.5, 0) canJump False", Program.Frame("mouse 15 0"));
        Assert.Equal("velocity (-20, 0) canJump False", Program.Frame("mouse 0 0"));
        // Sixty frames of 1/60 add one second to Time.unscaledTime.
        for (int i = 0; i < 60; i++)
        {
            Program.Frame("mouse 0 0");
        }
        Assert.Equal("velocity (-20, 0) canJump False", Program.Frame("mouse 30 0"));
    }

    [Fact]
    public void ReleasingAnUpwardSwipeJumpsOncePerGroundContact()
    {
        Load("player");
        Program.Frame("mouse 0 0");
        Program.Frame("mouse 0 50");
        Assert.Equal("velocity (0, 0) canJump False", Program.Frame(""));
        Assert.Equal("velocity (0, 0) canJump True", Program.Frame("mouse 0 0 Ground"));
        Program.Frame("mouse 50 0");
        Assert.Equal("velocity (20, 0) canJump False", Program.Frame(""));
        Program.Frame("mouse 50 0 Ground");
        Program.Frame("mouse 50 90");
        Assert.Equal("velocity (20, 30) canJump False", Program.Frame(""));
    }

    [Fact]
    public void ArrowsMoveThePlayerAtSpeed()
    {
        Load("battle");
        // From x -6, a change of 0.1 in each axis is one 1/60-second step at speed 6.
        Assert.Contains("player (-6.1, 0.1)", Program.Frame("left up"));
    }

    [Fact]
    public void PowerFallsWithTheMarkersDistanceFromTheMiddle()
    {
        Load("battle");
        Assert.StartsWith("power 9 ", Program.Frame("x"));
        Assert.StartsWith("power 10 ", Program.Frame("z"));
        Assert.StartsWith("power 9 ", Program.Frame("z"));
    }

    [Fact]
    public void TouchesCycleThroughThreePassesAndTheEnemyReturns()
    {
        Load("battle");
        Program.Frame("left");
        // "Player" names the player object, so every other object gets collision messages carrying
        // the player.
        string state = Program.Frame("Player");
        Assert.Contains("ball (1, 10) player (-4, 0)", state);
        Assert.EndsWith("shown no1 arrow1 no3 arrow3", state);
        state = Program.Frame("Player");
        Assert.Contains("ball (2, 10) player (-2, 0)", state);
        Assert.EndsWith("shown no1 arrow1 no2 arrow2", state);
        state = Program.Frame("Player");
        Assert.Contains("ball (10, 5) player (-6.1, 0)", state);
        Assert.EndsWith("shown no2 arrow2 no3 arrow3", state);
        Assert.Contains("ball (1, 10) player (-4, 0)", Program.Frame("Player"));
        // "Enemy" has a trigger collider, so the others get OnTriggerEnter2D instead.
        state = Program.Frame("Enemy");
        Assert.Contains("ball (-3, 8) player (-6.1, 0)", state);
        Assert.EndsWith("shown no2 arrow2 no3 arrow3", state);
        Assert.Contains("ball (1, 10) player (-4, 0)", Program.Frame("Player"));
    }

    [Fact]
    public void WinAndLoseAreStoredAcrossReloadsAndRClearsThem()
    {
        Load("battle");
        // "r" matches KeyCode.R once lowercased.
        Assert.Contains("score 0:0", Program.Frame("r"));
        // The scores live in PlayerPrefs, which stays in memory for the run, so they persist when
        // Win or Lose reloads the scene.
        Assert.Contains("score 1:0", Program.Frame("Win"));
        Assert.Contains("score 1:1", Program.Frame("Lose"));
        Assert.Contains("score 0:0", Program.Frame("r"));
    }
}
