using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the host on the menu with empty prefs and reads what it prints.</summary>
public abstract class Play
{
    protected readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        Host.Start();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Host.Run(line);
    }

    /// <summary>New game on level 1, through to the level's first frame.</summary>
    protected static void NewGame() => Run("click Play", "click NewGame1", "wait 4");

    protected static void NoEnemies() => OnCamera<BotsSpaun>().enabled = false;

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static bool Shown(string name) => Find(name) != null;
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static T OnCamera<T>() => Camera.main.GetComponent<T>();
    protected static Transform Player => Find("Player").transform;
    protected static string TextOf(string name) => Find(name).GetComponentInChildren<Text>().text;

    /// <summary>The count shown on the bag slot whose icon is the item's.</summary>
    protected static string CountOf(string item)
        => Enumerable.Range(0, 15).Select(i => Find("Slot" + i).transform.GetChild(1)).First(t => t.GetComponent<Image>().sprite?.name == item).GetComponentInChildren<Text>().text;

    protected static int Count(string container) => Find(container).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);

    protected static GameObject Spawn(GameObject prefab, float x, float y, string container)
        => UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), default(Quaternion), Find(container).transform);
}
