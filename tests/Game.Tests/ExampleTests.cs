// The start sets the menu scene going and prints what the menu shows.
using System;
using System.IO;
using Xunit;

public class ExampleTests
{
    [Fact]
    public void Start_PrintsTheMenuFilledFromTheSavedProgressOnTheSecondLaunch()
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { Program.Main(); }
        finally { Console.SetOut(console); }

        string text = output.ToString();
        // The output is split at the second launch's marker. Before it the menu shows no coins,
        // and after it the progress saved by the first launch fills the menu.
        string first = text.Substring(0, text.IndexOf("Launch 2:")), second = text.Substring(text.IndexOf("Launch 2:"));
        Assert.Contains("coins       -", first);
        Assert.Contains("coins       100", second);
        Assert.Contains("tickets     5/5", second);
        Assert.Contains("rank badge  badge 4", second);
        Assert.Contains("GS tasks    todo todo", second);
    }
}
