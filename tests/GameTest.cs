using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a clean engine and the game's statics as they are when the game starts. Scenes are built
/// with the example's Nivel1 builders (sfx_object, ship, camera, placeholders).
/// </summary>
public abstract class GameTest
{
    static readonly (FieldInfo field, object value)[] initialStatics = typeof(StaticVariables).Assembly.GetTypes()
        .Where(t => !t.IsGenericTypeDefinition)
        .SelectMany(t => { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToArray();

    protected GameTest()
    {
        Engine.Reset();
        foreach (var (field, value) in initialStatics) field.SetValue(null, value);
    }

    /// <summary>Runs frames of 1/60 s for the given seconds of game time.</summary>
    protected static void Run(float seconds)
    {
        for (int i = 0, n = (int)Math.Round(seconds * 60); i < n; i++) Engine.Step(1f / 60f);
    }

    protected static void Hold(float seconds, params KeyCode[] keys)
    {
        foreach (var key in keys) Engine.Press(key);
        Run(seconds);
        foreach (var key in keys) Engine.Release(key);
    }

    /// <summary>Loads a scene and runs the frame in which the load takes effect.</summary>
    protected static void Load(string scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>How many Instantiate copies of the named original exist.</summary>
    protected static int Copies(string original) => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == original + "(Clone)");

    protected static int Count(string eventLine) => Engine.Events.Count(e => e == eventLine);

    protected static T Make<T>(string name, Vector3 position = default) where T : MonoBehaviour, new()
    {
        var go = new GameObject(name);
        go.transform.position = position;
        return go.AddComponent<T>();
    }
}
