using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh: the scripts' static fields as a newly loaded assembly has them, then the host,
/// which loads the lock scene and runs its first frame. The scripts' log is kept for the test.
/// </summary>
public abstract class LockTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();
    protected readonly Host host;

    /// <summary>The scripts' static fields as the assembly starts with them, read before any script has run.</summary>
    static readonly (FieldInfo field, object value)[] start = typeof(lockBody).Assembly.GetTypes()
        .Where(t => t.IsSubclassOf(typeof(MonoBehaviour)))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Select(f => (f, f.GetValue(null))).ToArray();

    protected LockTest()
    {
        foreach (var (field, value) in start) field.SetValue(null, value);
        Console.SetOut(log);
        host = new Host();
    }

    /// <summary>The scene's objects are put out of play, so the next test's first frame does not update them.</summary>
    public void Dispose()
    {
        foreach (GameObject o in Engine.Objects) o.SetActive(false);
        Console.SetOut(console);
    }

    protected string Log => log.ToString();

    protected void Do(params string[] commands)
    {
        foreach (string command in commands) host.Do(command);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static Vector3 At(string name) => Find(name).transform.position;

    protected static int Count(string text, string part) => text.Split(part).Length - 1;

    protected void InsertTool() => Do("press tensiontool", "drag 470 450");

    protected void OpenLock()
    {
        InsertTool();
        Do("slider tensionSlider 40", "press hookpick");
        foreach (string pin in shearLine.pins.ToList()) Do("trigger shearLine " + pin);
    }

    /// <summary>Restarts on a lock of these pins, bound in this order, as ResetLock keeps a lock.</summary>
    protected void Lock(params string[] binding)
    {
        lockBody.pinsInLock = binding.Length;
        lockBody.pinLengths = binding.Select(_ => 0.7f).ToList();
        lockBody.spoolPinLocations = Numbers(binding, "spool");
        lockBody.serratedPinLocations = Numbers(binding, "serrated");
        shearLine.originalPins = binding.ToList();
        lockBody.ResetLock();
        Do("frame");
    }

    static List<int> Numbers(string[] pins, string kind) => pins.Where(p => p.StartsWith(kind)).Select(p => p[^1] - '0').ToList();
}
