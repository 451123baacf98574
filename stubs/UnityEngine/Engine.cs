// Stand-in for Unity's engine: the frame loop and what the start drives it with (Engine, Input),
// Time, Cursor, Application and TextMesh. Nothing is rendered.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    internal static readonly List<GameObject> scene = new();
    internal static readonly List<Object> doomed = new();
    static readonly HashSet<MonoBehaviour> started = new();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, double resume)> coroutines = new();
    static double time;

    /// <summary>Set by Application.Quit: the start plays no more frames.</summary>
    public static bool quit;

    /// <summary>A GameObject outside the scene, to be copied by Instantiate.</summary>
    public static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        scene.Remove(prefab);
        return prefab;
    }

    /// <summary>One frame: Start of new behaviours, physics, Update, due coroutines, LateUpdate, destroys.</summary>
    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        time += deltaTime;
        var behaviours = scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        foreach (var behaviour in behaviours.Where(started.Add))
        {
            Call(behaviour, "Start");
        }
        Physics.Step(deltaTime);
        behaviours.ForEach(behaviour => Call(behaviour, "Update"));
        Predicate<(MonoBehaviour, IEnumerator, double resume)> due = c => c.resume <= time + 1e-6;
        var ready = coroutines.FindAll(due);
        coroutines.RemoveAll(due);
        ready.ForEach(c => Resume(c.owner, c.routine));
        behaviours.ForEach(behaviour => Call(behaviour, "LateUpdate"));
        doomed.ForEach(o => o.destroyed = true);
        doomed.Clear();
        scene.RemoveAll(g => g.Gone);
        started.RemoveWhere(behaviour => behaviour.Gone);
        Input.EndFrame();
    }

    /// <summary>Empties the scene, for SceneManager.LoadScene.</summary>
    internal static void Clear()
    {
        scene.ForEach(g => g.destroyed = true);
        scene.Clear();
        doomed.Clear();
        coroutines.Clear();
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (!owner.Gone && routine.MoveNext())
        {
            coroutines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    /// <summary>Sends a message to every behaviour of the object, public or private, as Unity does.</summary>
    internal static void Send(GameObject target, string message, object argument)
    {
        target.components.OfType<MonoBehaviour>().ToList().ForEach(behaviour => Call(behaviour, message, argument));
    }

    static void Call(MonoBehaviour behaviour, string message, params object[] arguments)
    {
        if (!behaviour.Gone)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, arguments);
        }
    }
}

public static class Time
{
    public static float deltaTime { get; internal set; }
}

public enum KeyCode { Escape }

/// <summary>What the player holds, as the start sets it for the coming frames.</summary>
public static class Input
{
    static HashSet<string> held = new(), heldLastFrame = new();
    static Dictionary<string, float> axes = new();

    public static void Set(IEnumerable<string> buttons, Dictionary<string, float> axisValues)
    {
        held = new(buttons);
        axes = axisValues;
    }

    internal static void EndFrame() => heldLastFrame = held;

    public static bool GetButton(string buttonName) => held.Contains(buttonName);

    /// <summary>True only in the first frame of a hold.</summary>
    public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !heldLastFrame.Contains(buttonName);

    public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());

    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static CursorLockMode lockState;
    public static bool visible = true;
}

public static class Application
{
    public static void Quit() => Engine.quit = true;
}

public class TextMesh : Component
{
    public string text = "";
}
