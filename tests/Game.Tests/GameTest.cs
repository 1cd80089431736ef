using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine, a save folder of its own, and what Debug.Log printed.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter previousOutput = Console.Out;
    protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Host.Reset();
        Host.persistentDataPath = saveFolder;
        // A fresh launch: the game's own statics that carry a scene change start over too.
        meLoadingScreen.isGameRestarted = meLoadingScreen.isTransitionFromLoadingScreen = false;
        meLoadingController.levelTobeLoaded = null;
        meLoadingController.levelNumberTobeLoaded = meLoadingController.subLevelNumberTobeLoaded = 0;
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(previousOutput);
        Host.Reset();
        if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
    }

    protected string Printed { get { return output.ToString(); } }
}
