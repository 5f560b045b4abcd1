using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the player anew and catches its log.
public abstract class EngineTest
{
    protected readonly StringWriter log = new StringWriter();
    protected readonly StringWriter errors = new StringWriter();

    protected EngineTest()
    {
        // xUnit builds a new instance for every test, so every test starts from a reset engine.
        Engine.Reset();
        Console.SetOut(log);
        Console.SetError(errors);
    }

    // Starts the game and presses New Game; GameScene is loaded in the frame after.
    protected static void NewGame()
    {
        Scenes.Start();
        UIController.instance.NewGameButtonPressed();
        Scenes.Run(1);
    }

    /// <summary>
    /// Reads only fields declared on the runtime type itself. A wrong name gives a null FieldInfo
    /// and throws.
    /// </summary>
    protected static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }
}
