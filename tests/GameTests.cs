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
        Input.SetFrame(new string[0], false, new Vector3(0, 0, 0));
        Program.Load(scene);
    }

    [Fact]
    public void MenuArrowsMoveTheHighlightAndZPressesIt()
    {
        Load("menu");
        Assert.Equal("r 1 l 0 bar 1 highlighted Button3", Program.Frame("down"));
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
        Assert.Equal("r 1 l 0 bar 1 highlighted Button3", Program.Frame("down"));
        Program.Frame("");
        Program.Frame("down");
        Program.Frame("");
        Assert.Equal("r 3 l 0 bar 0 highlighted Button7", Program.Frame("down"));
        Program.Frame("");
        Assert.Equal("r 3 l 0 bar 0 highlighted Button7", Program.Frame("down"));
    }
}
