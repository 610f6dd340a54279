using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the scene as the example does, on a fresh persistent folder, and plays commands.</summary>
public static class Play
{
    public static void Start()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        PlayerPrefs.DeleteAll();
        Program.Start();
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Execute(command);
    }

    public static T Get<T>(string path) { return Program.Find(path).GetComponent<T>(); }

    public static string Line(string path) { return Program.Find(path).StateLine(); }
}
