using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the tests share: a fresh engine, frames, touches and what was heard.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        Store.Reset();
        Build.Register();
    }

    protected static void Run(float seconds) => Engine.Run(seconds);
    protected static void Load(string scene) { Application.LoadLevel(scene); Engine.Step(); Engine.Step(); }
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    protected static void Click(GameObject go) => UICamera.Notify(go, "OnClick");
    protected static string[] Heard => Engine.Played.Select(p => p.sound).ToArray();
    protected static void Enter(GameObject a, GameObject b) => Engine.Enter(a.GetComponent<Collider2D>(), b.GetComponent<Collider2D>());

    /// <summary>A level with the train named made at its spawn and started.</summary>
    protected static TrainMove Level(string trainName = "BlueTrain", bool free = true)
    {
        PlayerPrefs.SetString("TrainName", trainName);
        Build.Level(free);
        Run(0.1f);
        return SceneManage._instance.m_Train.GetComponent<TrainMove>();
    }

    protected static void LongPress(TrainMove train, float x)
    {
        UICamera.currentObject = Find("Terrain");
        train.SendMessage("OnLongPress", new LongPressGesture { Position = new Vector2(x, 300) });
    }
}
