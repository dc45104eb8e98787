using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Photon.Pun;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one global scene: one test at a time, each from the example's start.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example as a user would: its commands, its scenes and prefabs, its frames.</summary>
static class Play
{
    public static StringWriter Log;

    public static void Menu()
    {
        Log = new StringWriter();
        Console.SetOut(Log);
        Shell.Start();
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Shell.Execute(command);
    }

    /// <summary>Names the player Ann, picks the class and subclass, and plays.</summary>
    public static GameObject Game(int main, int sub)
    {
        Menu();
        Do("type Ann", $"button MenuData main_player_set {main}", $"button MenuData sub_player_set {sub}", "button PlayButton Play", "wait 0.1");
        return Player;
    }

    /// <summary>A game with its spawners removed, so that only what the test places is in play.</summary>
    public static GameObject Quiet(int main, int sub)
    {
        Game(main, sub);
        foreach (GameObject spawner in Engine.scene.Where(g => g.name.StartsWith("Spawner_")).ToList()) Object.Destroy(spawner);
        Engine.Step();
        return Player;
    }

    public static GameObject Player => GameObject.Find("PhotonPlayer(Clone)");
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static LevelPlayer Level => Get<LevelPlayer>("LevelManager");
    public static HealthBar Health => Player.GetComponent<HealthBar>();

    /// <summary>An enemy placed beside the player and chasing it, as a spawner places one.</summary>
    public static GameObject Enemy(string kind, float dx, float dy, float speed = 0f)
    {
        Vector3 at = Player.transform.position + new Vector3(dx, dy);
        GameObject enemy = PhotonNetwork.InstantiateSceneObject("PhotonPrefabs/" + kind, at, Quaternion.identity);
        enemy.GetComponent<Pathfinding.AIDestinationSetter>().target = Player.transform;
        enemy.GetComponent<Pathfinding.AIDestinationSetter>().speed = speed;
        return enemy;
    }

    /// <summary>Puts the mouse on the screen pixel that shows this world point.</summary>
    public static void MouseAt(float x, float y)
    {
        Camera camera = Camera.main;
        float unit = 2f * camera.orthographicSize / camera.pixelHeight;
        Vector3 c = camera.transform.position;
        Do(FormattableString.Invariant($"mouse {400 + (x - c.x) / unit} {300 + (y - c.y) / unit}"));
    }

    public static int Count(string name) => Engine.scene.Count(g => g.name == name);

    /// <summary>Every object of that name that the action, and the frames of the seconds after it, add to the scene.</summary>
    public static List<GameObject> New(string name, Action act, float seconds = 0f)
    {
        HashSet<GameObject> seen = new HashSet<GameObject>(Engine.scene, ReferenceEqualityComparer.Instance);
        List<GameObject> found = new List<GameObject>();
        act();
        for (int frame = (int)Math.Round(seconds / Engine.step); ; frame--)
        {
            found.AddRange(Engine.scene.Where(g => g.name == name && seen.Add(g)));
            if (frame == 0) return found;
            Engine.Step();
        }
    }

    public static void Until(Func<bool> done, float seconds = 15f)
    {
        for (int frame = 0; !done(); frame++)
        {
            Assert.True(frame < seconds / Engine.step, "timed out");
            Engine.Step();
        }
    }

    public static void Near(double expected, double actual, double within = 0.001) =>
        Assert.InRange(actual, expected - within, expected + within);
}
