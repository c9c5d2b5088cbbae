using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine holds one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as the start builds it: scene 1 at a chosen difficulty, frames and keys.</summary>
static class Play
{
    public static Manager Game(float difficulty = 100f)
    {
        Console.SetError(TextWriter.Null);
        UnityEngine.Random.InitState(1);
        Time.timeScale = 1f;
        Manager.totalTime = 0f;
        Manager.min = 0;
        SceneManager.sceneBuilder = Scenes.Build;
        SceneManager.LoadScene(1);
        Manager manager = GameObject.FindGameObjectWithTag("GameController").GetComponent<Manager>();
        manager.debugSetDiff = difficulty;
        Frames(2);
        return manager;
    }

    public static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    public static Status Status => GameObject.FindGameObjectWithTag("GameController").GetComponent<Status>();
    public static Zone Zone => GameObject.Find("zone").GetComponent<Zone>();

    // Holds the key for the frames; it is let go of before the next frame.
    public static void Frames(int count, string key = null)
    {
        if (key != null)
        {
            Input.Hold(key);
        }
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
        if (key != null)
        {
            Input.LetGo(key);
        }
    }

    // Runs frames, the key held, until done; fails if that takes more than the limit.
    public static void Until(Func<bool> done, string key = null, int limit = 1000)
    {
        Input.Hold(key ?? "none");
        for (int i = 0; i < limit && !done(); i++)
        {
            Engine.Frame();
        }
        Input.LetGo(key ?? "none");
        Assert.True(done());
    }

    public static GameObject Spawn(GameObject prefab, float x, float y)
    {
        return UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity);
    }

    // Puts an item on the player and runs the frame in which it is picked up.
    public static void Eat(GameObject item)
    {
        Spawn(item, Player.transform.position.x, Player.transform.position.y);
        Frames(1);
    }

    public static void Clear(string tag)
    {
        foreach (GameObject found in GameObject.FindGameObjectsWithTag(tag))
        {
            UnityEngine.Object.Destroy(found);
        }
    }
}
