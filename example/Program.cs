// The start: plays the engine's part for one round of the game, from Logo back to Title, through
// contacts, touches, key presses and long presses only, and prints each scene load and each sound.
using System;
using UnityEngine;

public static class Round
{
    /// <summary>
    /// heard counts the Engine.Played entries already printed and level is the last scene printed,
    /// so Frames prints each sound and scene change once.
    /// </summary>
    static Action<string> print;
    static int heard;
    static string level;

    public static void Play(Action<string> output)
    {
        print = output;
        heard = 0;
        level = "";
        // Engine and Store are reset before Register so a second Play starts with no purchase
        // recorded.
        Engine.Reset();
        Store.Reset();
        Build.Register();
        Application.LoadLevel("Logo");
        Frames(0.1f);
        // The logo runs until its first wheel reaches the StopTrigger, and Title must then load
        // within 8 seconds.
        Reach(GameObject.Find("LogoTrain").GetComponent<LogoTrainManage>().Wheels[0], GameObject.Find("StopTrigger"));
        Until("Title", 8);
        Frames(0.5f);
        Touch("StartButton");
        Until("SelectTrain", 3);
        Frames(0.5f);
        Touch("BlueTrain");
        Until("SelectMap", 4);
        Frames(0.5f);
        Touch("Map1");
        Until("E_01", 3);
        Frames(0.1f);

        TrainMove train = SceneManage._instance.m_Train.GetComponent<TrainMove>();
        GameObject terrain = GameObject.Find("Terrain");
        Engine.Enter(train.Wheels[1].collider2D, terrain.collider2D);
        Frames(Engine.FrameTime);
        UICamera.currentObject = terrain;
        // The long press is at three quarters of the screen width and half its height, with the
        // terrain as the touched object.
        train.SendMessage("OnLongPress", new LongPressGesture { Position = new Vector2(Screen.width * 0.75f, Screen.height * 0.5f) });
        // The head is driven to each terminal trigger in turn, printing speed and camera x every
        // 25 frames.
        foreach (string trigger in new[] { "TerminalLeft", "TerminalMiddle", "TerminalRight" })
            Reach(train.trainBodyHead, GameObject.Find(trigger), () =>
                print($"{Time.time,6:F2}s   speed {train.plySpeed}, camera x {Camera.main.transform.position.x:F1}"));
        Until("Title", 6);
        Frames(0.1f);
    }

    static void Touch(string name)
    {
        print($"{Time.time,6:F2}s click {name}");
        UICamera.Notify(GameObject.Find(name), "OnClick");
    }

    /// <summary>Runs frames until mover's x reaches trigger's, then delivers their contact.</summary>
    static void Reach(GameObject mover, GameObject trigger, Action every = null)
    {
        // side is the sign of trigger x minus mover x, and frames run while it stays the same: a
        // mover at 4 with the trigger at 60 stops once x reaches 60. After 1500 frames the contact
        // is delivered anyway.
        float side = Math.Sign(trigger.transform.position.x - mover.transform.position.x);
        for (int i = 0; i < 1500 && Math.Sign(trigger.transform.position.x - mover.transform.position.x) == side; i++)
        {
            Frames(Engine.FrameTime);
            if (every != null && i % 25 == 0) every();
        }
        print($"{Time.time,6:F2}s {mover.name} reaches {trigger.name}");
        Engine.Enter(mover.collider2D, trigger.collider2D);
    }

    static void Until(string scene, float seconds)
    {
        // Throws if the scene is not loaded within seconds / FrameTime frames; level changes only
        // inside Frames.
        for (int i = 0; i < seconds / Engine.FrameTime && level != scene; i++) Frames(Engine.FrameTime);
        if (level != scene) throw new InvalidOperationException(scene + " was not loaded");
    }

    static void Frames(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--)
        {
            Engine.Step();
            for (; heard < Engine.Played.Count; heard++)
                print($"{Engine.Played[heard].time,6:F2}s   sound {Engine.Played[heard].sound}");
            if (Application.loadedLevelName != level)
                print($"{Time.time,6:F2}s scene {level = Application.loadedLevelName}");
        }
    }
}

public static class Program
{
    public static void Main() => Round.Play(Console.WriteLine);
}
