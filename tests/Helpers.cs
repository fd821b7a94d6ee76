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

    /// <summary>A level with the train named made at its spawn, started and landed on the terrain.</summary>
    protected static TrainMove Level(string trainName = "BlueTrain", bool free = true)
    {
        PlayerPrefs.SetString("TrainName", trainName);
        Build.Level(free);
        Run(0.1f);
        TrainMove train = SceneManage._instance.m_Train.GetComponent<TrainMove>();
        Enter(train.Wheels[1], Find("Terrain"));
        Run(0.04f);
        return train;
    }

    protected static void LongPress(TrainMove train, float x)
    {
        UICamera.currentObject = Find("Terrain");
        train.SendMessage("OnLongPress", new LongPressGesture { Position = new Vector2(x, 300) });
    }

    /// <summary>The pull ring at defaultPosY, with its limit triggers, and a main camera where the scene has none.</summary>
    protected static DragPullRing PullRing()
    {
        if (Camera.main == null) Build.Obj("MainCamera", tag: "MainCamera").AddComponent<Camera>();
        GameObject ring = Build.Collider<BoxCollider2D>("PullRing", null, 0, 4, "PullRing");
        ring.AddComponent<TweenPosition>().enabled = false;
        ring.AddComponent<Animator>();
        ring.AddComponent<DragObject>();
        DragPullRing pull = ring.AddComponent<DragPullRing>();
        pull.limitTrigger = Build.Trigger("Limit", null, 0, -2);
        pull.topLimit = Build.Trigger("Top", null, 0, 6);
        return pull;
    }
}
