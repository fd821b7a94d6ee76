// The host's builders: the train prefabs and the scenes, with only the objects their scripts use,
// made in code as a scene or a prefab would hold them. Tests use them too.
using System.Linq;
using UnityEngine;

public static class Build
{
    /// <summary>
    /// Four train names in the order SelectTrain lays out its buttons, so index 0 is BlueTrain;
    /// heads and locks there go to the last three only.
    /// </summary>
    public static readonly string[] Trains = { "BlueTrain", "RedTrain", "OrangeTrain", "GreenTrain" };

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent, or world
    /// coordinates when parent is null; z is always 0.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>An object with a collider; a trigger unless solid.</summary>
    public static GameObject Collider<T>(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged", bool solid = false) where T : Collider2D
    {
        GameObject go = Obj(name, parent, x, y, tag);
        // With the default solid false the collider is a trigger, which reports contact without
        // pushing; solid true makes it collide.
        go.AddComponent<T>().isTrigger = !solid;
        return go;
    }

    public static GameObject Trigger(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged") =>
        Collider<BoxCollider2D>(name, parent, x, y, tag);

    /// <summary>
    /// A solid box at y 0 with a Rigidbody2D of mass 20; in Train and Logo the head is tagged
    /// Player and the other two cars TrainBox.
    /// </summary>
    public static GameObject Body(string name, Transform parent, float x, string tag)
    {
        GameObject body = Collider<BoxCollider2D>(name, parent, x, 0, tag, solid: true);
        body.AddComponent<Rigidbody2D>().mass = 20;
        return body;
    }

    public static GameObject Sprite(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject go = Obj(name, parent, x, y);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    public static T With<T>(string name, Transform parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    /// <summary>A player's train: TrainMove with its three bodies, centres of mass, wheels, smoke and brake sparks,
    /// and the parts that the cake, mud and water tap look up on it.</summary>
    public static GameObject Train(string name)
    {
        GameObject root = Obj(name);
        TrainMove train = root.AddComponent<TrainMove>();
        Transform ensemble = Obj("Ensemble", root.transform).transform;
        // Bodies at x 4, 0 and -4 under Ensemble put the head at the highest x, with the rear
        // last.
        train.trainBodyHead = Body("HeadBody", ensemble, 4, "Player");
        train.trainBodyMiddle = Body("MiddleBody", ensemble, 0, "TrainBox");
        train.trainBodyRear = Body("RearBody", ensemble, -4, "TrainBox");
        train.COMofHead = Obj("COM", train.trainBodyHead.transform, 0, -0.5f);
        train.COMofMiddle = Obj("COM", train.trainBodyMiddle.transform, 0, -0.5f);
        train.COMofRear = Obj("COM", train.trainBodyRear.transform, 0, -0.5f);
        // Spots 01 to 03 go on the middle body and 04 to 06 on the rear, all at y 1; 0.9 - (i - 1)
        // % 3 * 0.9 gives 0.9, 0 and -0.9, so i = 4 starts again at 0.9.
        for (int i = 1; i <= 6; i++)
            Obj("Monstertransform_0" + i, (i <= 3 ? train.trainBodyMiddle : train.trainBodyRear).transform, 0.9f - (i - 1) % 3 * 0.9f, 1).AddComponent<MonsterOnTrain>();
        Obj("MiddleCenter", train.trainBodyMiddle.transform);
        Obj("RearCenter", train.trainBodyRear.transform);
        // Only the middle and rear cars get a TrainBoxBed trigger, 0.8 below their origin; the
        // head has none.
        Trigger("Bed", train.trainBodyMiddle.transform, 0, -0.8f, "TrainBoxBed");
        Trigger("Bed", train.trainBodyRear.transform, 0, -0.8f, "TrainBoxBed");
        // All wheels hang under Ensemble at y -1; Round lands Wheels[1], the one at x 3.5, on the
        // terrain.
        train.Wheels = new[] { 4.5f, 3.5f, 0, -4 }.Select(x => Wheel(ensemble, x)).ToArray();
        train.MinorWheels = new[] { Wheel(ensemble, -1) };
        train._smoke = With<ParticleSystem>("Smoke", train.trainBodyHead.transform);
        train._backSmoke = With<ParticleSystem>("BackSmoke", train.trainBodyRear.transform);
        train.brakeSpark = new[] { "BigBrake", "SmallBrake", "SmallBrake" }.Select(n => With<Animator>(n, ensemble)).ToArray();
        GameObject[] cars = { train.trainBodyHead, train.trainBodyMiddle, train.trainBodyRear };
        string[] places = { "Head", "Middle", "Rear" };
        // For each car, in head, middle, rear order, the Center tag is built as TrainHeadCenter,
        // TrainMiddleCenter or TrainRearCenter, and the Cream and Sweet sprites exist before
        // CreamManage is added.
        for (int i = 0; i < cars.Length; i++)
        {
            Trigger("Center", cars[i].transform, 0, 0, "Train" + places[i] + "Center");
            GameObject spot = Trigger("CreamSpot", cars[i].transform, 0, 0.5f);
            Sprite("Cream", spot.transform);
            Sprite("Sweet", spot.transform);
            spot.AddComponent<CreamManage>();
        }
        // The StickFilth array follows cars, so index 0 is the head's mud and 2 the rear's.
        root.AddComponent<BodyFilthShow>()._stickFilth = cars.Select(car => Filth(car.transform)).ToArray();
        Trigger("Rear", train.trainBodyRear.transform, -2, 0, "TrainRear");
        return root;
    }

    /// <summary>A car's mud: wheel and body filth that fade in and out, and the splashing particle.</summary>
    static StickFilth Filth(Transform car)
    {
        // The trigger sits 1 below the car; wheel and body filth each get an Animator, the
        // particle only a sprite.
        StickFilth filth = Trigger("Filth", car, 0, -1).AddComponent<StickFilth>();
        filth.wheelFilth = Sprite("WheelFilth", filth.transform);
        filth.wheelFilth.AddComponent<Animator>();
        filth.bodyFilth = Sprite("BodyFilth", filth.transform);
        filth.bodyFilth.AddComponent<Animator>();
        filth.filthParticle = Sprite("FilthParticle", filth.transform);
        return filth;
    }

    /// <summary>
    /// A solid circle tagged Wheel at y -1; its Rigidbody2D mass is left as created, unlike Body's
    /// 20.
    /// </summary>
    static GameObject Wheel(Transform parent, float x)
    {
        GameObject wheel = Collider<CircleCollider2D>("Wheel", parent, x, -1, "Wheel", solid: true);
        wheel.AddComponent<Rigidbody2D>();
        return wheel;
    }

    /// <summary>The train prefabs and the scenes by name.</summary>
    public static void Register()
    {
        // Each train is built once here and handed to Engine.Asset under its name; scenes are
        // handed over as methods, not built here, and E_01 is registered as free.
        foreach (string name in Trains) Engine.Asset(name, Train(name));
        Engine.Scene("Logo", Logo);
        Engine.Scene("Title", Title);
        Engine.Scene("SelectTrain", SelectTrain);
        Engine.Scene("SelectMap", SelectMap);
        Engine.Scene("E_01", () => Level(free: true));
    }

    public static void Logo()
    {
        // The cars stand at x 0, 4 and 8 with the head at 0, nearest the StopTrigger at -6; the
        // COMs sit at each body's origin, not 0.5 below as in Train.
        LogoTrainManage logo = With<LogoTrainManage>("LogoTrain");
        Transform t = logo.transform;
        logo.speed = 6;
        logo.trainBodyHead = Body("HeadBody", t, 0, "Player");
        logo.trainBodyMiddle = Body("MiddleBody", t, 4, "TrainBox");
        logo.trainBodyRear = Body("RearBody", t, 8, "TrainBox");
        logo.COMofHead = Obj("COM", logo.trainBodyHead.transform);
        logo.COMofMiddle = Obj("COM", logo.trainBodyMiddle.transform);
        logo.COMofRear = Obj("COM", logo.trainBodyRear.transform);
        logo.Wheels = new[] { Wheel(t, 0), Wheel(t, 4) };
        logo.brakeSpark = new[] { "BigBrake", "SmallBrake", "SmallBrake" }.Select(n => With<Animator>(n, t)).ToArray();
        logo.trainheadAnim = With<Animator>("TrainHeadAnim", t);
        logo.catchballAnim = With<Animator>("CatchBallAnim", t);
        // No parent, so -6 is a world x.
        logo.stopTrigger = Trigger("StopTrigger", null, -6);
    }

    public static void Title()
    {
        HomePageManage home = With<HomePageManage>("HomePage");
        home.englishTitle = Sprite("EnglishTitle");
        home.chineseTitle = Sprite("ChineseTitle");
        home.Wheels = new[] { Wheel(null, 0), Wheel(null, 3) };
        // The StartButton is a trigger so UICamera.Notify finds the enabled Collider2D that
        // OnClick needs.
        home.button = Trigger("StartButton", null, 0, -3);
        home.button.AddComponent<TweenScale>();
    }

    public static void SelectTrain()
    {
        SelectTrain select = With<SelectTrain>("SelectTrain");
        // One button per name at x = index * 3, so trains[i] is Trains[i]: BlueTrain at 0,
        // GreenTrain at 9.
        GameObject[] trains = Trains.Select((n, i) => Button(n, i * 3)).ToArray();
        select.blueTrain = trains[0]; select.redTrain = trains[1]; select.orangeTrain = trains[2]; select.greenTrain = trains[3];
        // Heads only for the three trains after BlueTrain, named like RedTrainHead; each
        // TweenPosition starts disabled, so it does not run until played.
        select.train = Trains.Skip(1).Select(n => Sprite(n + "Head")).ToArray();
        foreach (GameObject head in select.train) head.AddComponent<TweenPosition>().enabled = false;
        // Every button gets Smoke, but only the last three a Lock sprite.
        select._particle = trains.Select(t => With<ParticleSystem>("Smoke", t.transform)).ToArray();
        select.m_Lock = trains.Skip(1).Select(t => Sprite("Lock", t.transform)).ToArray();
        With<MS_SelectTrain>("MgrScene")._selectTrain = select;
    }

    /// <summary>
    /// A sprite with a trigger BoxCollider2D, so UICamera.Notify can deliver OnClick to it.
    /// </summary>
    static GameObject Button(string name, float x)
    {
        GameObject button = Sprite(name, null, x);
        button.AddComponent<BoxCollider2D>().isTrigger = true;
        return button;
    }

    public static void SelectMap()
    {
        SelectMap select = With<SelectMap>("SelectMap");
        // Map n sits at x = n * 4, Map1 at 4 to Map4 at 16; each Part's Animator starts disabled,
        // and Map1 gets no MapLock.
        GameObject Map(int n) => Button("Map" + n, n * 4);
        GameObject Part(GameObject map, string name) { GameObject go = Sprite(name, map.transform); go.AddComponent<Animator>().enabled = false; return go; }
        GameObject Lock(GameObject map) => Sprite("MapLock", map.transform);
        GameObject m1 = Map(1), m2 = Map(2), m3 = Map(3), m4 = Map(4);
        select.mapOne = new MapOne { map = m1, fruit_1 = Part(m1, "Fruit1"), fruit_2 = Part(m1, "Fruit2") };
        select.mapTwo = new MapTwo { map = m2, food = Part(m2, "Food"), maplock = Lock(m2) };
        select.mapThree = new MapThree { map = m3, candy_1 = Part(m3, "Candy1"), candy_2 = Part(m3, "Candy2"), light_1 = Part(m3, "Light1"), light_2 = Part(m3, "Light2"), maplock = Lock(m3) };
        select.mapFour = new MapFour { map = m4, monster_1 = Part(m4, "Monster1"), monster_2 = Part(m4, "Monster2"), monster_3 = Part(m4, "Monster3"), maplock = Lock(m4) };
        // Maps two to four turn their colliders on from their intro animations' events.
        foreach (GameObject m in new[] { m2, m3, m4 }) m.collider2D.enabled = false;
        With<MS_SelectMap>("MgrScene")._selectMap = select;
    }

    /// <summary>A level: the train's spawn, the following camera, the level lock, the terrain and the terminal.</summary>
    public static void Level(bool free)
    {
        SceneManage scene = With<SceneManage>("SceneManage");
        // trainSpawn is at (0, 2), 3 units above the Terrain at y -1.
        scene.trainSpawn = Obj("TrainSpawn", null, 0, 2).transform;
        // Tagged MainCamera so Camera.main, which Round reads, returns it.
        scene.mainCamera = Obj("MainCamera", null, 0, 0, "MainCamera");
        scene.mainCamera.AddComponent<Camera>();
        FollowTarget follow = scene.mainCamera.AddComponent<FollowTarget>();
        follow.deviation = new Vector2(2, 1);
        follow.horizontalBorderForScene = new Vector2(0, 200);
        follow.verticalBorderForScene = new Vector2(20, -20);
        scene.mainCamera.AddComponent<TweenPosition>().enabled = false;
        // MS_EXP takes the free flag from Register, true for E_01.
        With<MS_EXP>("MgrScene")._IsFree = free;
        With<Counter>("Counter").sceneName = "E_01";
        Collider<PolygonCollider2D>("Terrain", null, 0, -1, "Terrain", solid: true);
        Terminal terminal = With<Terminal>("Terminal");
        // Terminal triggers run left to right at world x 60, 70 and 80; Round drives the head to
        // them in that order.
        terminal.m_leftTrigger = Trigger("TerminalLeft", null, 60);
        terminal.m_middleTrigger = Trigger("TerminalMiddle", null, 70);
        terminal.m_rightTrigger = Trigger("TerminalRight", null, 80);
    }
}
