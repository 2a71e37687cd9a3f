using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own preferences folder and data folder, the latter with the shipped starting
/// shapes, and plays the example's scenes through its commands.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        var root = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        Application.persistentDataPath = Path.Combine(root, "persistent");
        Application.dataPath = Path.Combine(root, "Assets");
        var shapes = Path.Combine(Application.dataPath, "Resources", "InitialPaths");
        Directory.CreateDirectory(shapes);
        var repository = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(repository, "Assets"))) repository = Path.GetDirectoryName(repository);
        foreach (var file in Directory.GetFiles(Path.Combine(repository, "Assets", "Resources", "InitialPaths")))
        {
            File.Copy(file, Path.Combine(shapes, Path.GetFileName(file)));
        }
    }

    /// <summary>
    /// Starts the program, plays the commands and returns what it printed.
    /// </summary>
    protected static string Play(string commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            Host.Run(new StringReader(commands));
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain("Error", output.ToString());
        return output.ToString();
    }

    /// <summary>
    /// Into the Game scene, with the round not started yet.
    /// </summary>
    protected const string IntoGame = "frames 2\nclick Start\nframes 1\n";
}
