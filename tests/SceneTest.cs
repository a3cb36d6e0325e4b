// Shared start for the tests: an empty store, ads filled, console captured, and the example's
// own scene; each test unloads its scene at the end.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    protected Scene scene;

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        AdFill.HasFill = true;
        Console.SetOut(output);
    }

    /// <summary>Stores today's date and the three task ids, as an earlier start of the same day would.</summary>
    protected static void SameDay(int first, int second, int third)
    {
        DayTaskSaveDB.SaveDate();
        DayTaskSaveDB.SetFirstDayTaskId(first);
        DayTaskSaveDB.SetDaySecoedTaskId(second);
        DayTaskSaveDB.SetDayThreeTaskId(third);
    }

    protected void Load()
    {
        Dispose();
        scene = new Scene();
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            scene.Run(line);
        }
    }

    protected string Text(string name)
    {
        return scene.Objects[name].GetComponent<Text>().text;
    }

    protected bool Visible(string name)
    {
        return scene.Objects[name].activeInHierarchy;
    }

    protected int Count(string printed)
    {
        return output.ToString().Split(printed).Length - 1;
    }

    protected static string Coins(long coins)
    {
        return string.Format("{0:C0}", coins);
    }

    public void Dispose()
    {
        if (scene != null)
        {
            UnityEngine.Object.Destroy(scene.Root);
        }
    }
}
