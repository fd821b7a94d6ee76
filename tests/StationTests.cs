/*
 * Builds each station from bare objects, most on a landed level, and drives it through triggers,
 * NGUI notifications and simulated time, asserting control, colliders, sounds and positions at
 * timed points. The small builders make the station root, buttons, food prefabs, monsters and the
 * track switch, and tests wire their fields the way a scene would. Food also registers its object
 * with Engine.Asset under its name. Switch builds a pull ring only when none tagged PullRing
 * exists, so a test that made one first keeps its own reference. Switch looks the Counter up in
 * the current scene, so its callers load a level first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StationTests : GameTest
{
    /// <summary>
    /// Makes a trigger carrying StationManage, with its camera target at (30, 5) and its hoped
    /// train position 0.4 units toward negative x from the train's head.
    /// </summary>
    static StationManage Station(TrainMove train, StationManage.StationKind kind)
    {
        StationManage station = Build.Trigger("Station").AddComponent<StationManage>();
        station._stationKind = kind;
        station.cameraTargetPosition = Build.Obj("CameraTarget", null, 30, 5).transform;
        station.hopeTrainPosition = Build.Obj("Hope", null, train.trainBodyHead.transform.position.x - 0.4f).transform;
        return station;
    }

    /// <summary>
    /// Builds a circle-collider button with an Animator, since the food test asserts on both the
    /// collider and the playing animation.
    /// </summary>
    static GameObject Button(string name)
    {
        GameObject button = Build.Collider<CircleCollider2D>(name);
        button.AddComponent<Animator>();
        return button;
    }

    /// <summary>
    /// Builds a solid, Food-tagged box whose DestoryFood kind is LeftFood, and registers it with
    /// Engine.Asset under its own name.
    /// </summary>
    static GameObject Food(string name)
    {
        GameObject food = Build.Collider<BoxCollider2D>(name, tag: "Food", solid: true);
        food.AddComponent<DestoryFood>()._foodKind = DestoryFood.FoodKind.LeftFood;
        Engine.Asset(name, food);
        return food;
    }

    [Fact]
    public void FoodStationHoldsTheTrainFeedsItsWagonsAndLetsItGoWithTheRing()
    {
        TrainMove train = Level();
        DragPullRing ring = PullRing();
        FoodStation food = Build.With<FoodStation>("FoodStation");
        food.leftButton = Button("Left");
        food.rightButton = Button("Right");
        food.rightButtonAudio = "food_right";
        food.Food_1 = Food("Apple");
        food.Food_2 = Food("Cake");
        food.foodSpawn_1 = food.foodSpawn_2 = Build.Obj("Spawn", null, 0, 5).transform;
        food.foodMaxNum = 2;
        food._mealExit = new[] { Build.With<BodyRotation>("Exit") };
        food.exitCollider = new[] { Build.Trigger("ExitCollider") };
        StationManage station = Station(train, StationManage.StationKind.Food);
        station._foodStation = food;
        // The buttons' NGUI events, as the scene wires them to the station.
        UIEventListener.Get(food.leftButton).onClick += go => food.LeftButtonOnClick();
        UIEventListener.Get(food.rightButton).onPress += (go, down) => { if (down) food.RightButtonOnPress(); else food.RightButtonOffPress(); };
        Run(0.04f);
        // The rear body entering the station gives control to nobody and stops the camera
        // following. The camera then pans toward the target at x 30 and is past x 20 within 1 s.
        Enter(train.trainBodyRear, station.gameObject);
        Run(0.04f);
        Assert.Equal(TrainMove.TrainControl.NobodyControl, train._trainControl);
        Assert.False(Find<FollowTarget>("MainCamera").isFollow);
        Run(1);
        Assert.True(Find("MainCamera").transform.position.x > 20);
        Run(1);
        // At 2 s the exit collider is active, but the left button is still off and refuses clicks.
        // It turns on during the third second, while the right button plays its animation.
        Assert.True(food.exitCollider[0].activeSelf);
        Assert.False(food.leftButton.collider2D.enabled);
        Assert.False(UICamera.Notify(food.leftButton, "OnClick"));
        Run(1);
        Assert.True(food.leftButton.collider2D.enabled);
        Assert.Equal("Button Animation", food.rightButton.GetComponent<Animator>().playing);
        // Each click gets 0.6 s. Three clicks leave three children on the rear wagon's RearCenter,
        // alternating between the two food names.
        for (int i = 0; i < 3; i++) { Click(food.leftButton); Run(0.6f); }
        Transform rear = Find("RearCenter").transform;
        Assert.Equal(new[] { "FristFood_1", "FristFood_2", "FristFood_1" }, rear.Cast<Transform>().Select(t => t.name));
        // Pressing the right button makes the complete alert and then the station's right-button
        // audio the last two sounds; the Reverse, Take, Reverse chain keeps them in play order.
        UICamera.Notify(food.rightButton, "OnPress", true);
        Assert.Equal(new[] { "train-complete-alert", "food_right" }, Heard.Reverse().Take(2).Reverse());
        // The right button is held for 2.1 s and released; 1.5 s later the middle wagon's
        // MiddleCenter holds two children.
        Run(2.1f);
        UICamera.Notify(food.rightButton, "OnPress", false);
        Run(1.5f);
        Assert.Equal(2, Find("MiddleCenter").transform.childCount);
        // Pulling the ring to its limit starts the back smoke and closes the station: the exit
        // collider and the left button turn off.
        Enter(ring.gameObject, ring.limitTrigger);
        Run(0.04f);
        Assert.True(train._backSmoke.isPlaying);
        Assert.False(food.exitCollider[0].activeSelf);
        Assert.False(food.leftButton.collider2D.enabled);
        // Control stays with nobody for 3.9 s after the release and returns to the player within
        // 0.2 s more, with the camera following again.
        Run(3.9f);
        Assert.Equal(TrainMove.TrainControl.NobodyControl, train._trainControl);
        Run(0.2f);
        Assert.Equal(TrainMove.TrainControl.PlayerControl, train._trainControl);
        Assert.True(Find<FollowTarget>("MainCamera").isFollow);
    }

    [Fact]
    public void PullRingIsDraggedBackAndReleasedAtItsLimit()
    {
        DragPullRing ring = PullRing();
        Run(0.04f);
        // A drag sent before OnDragOver leaves the ring at its rest height of y 4.
        UICamera.Notify(ring.gameObject, "OnDrag", new Vector2(0, -153.6f));
        Assert.Equal(4, ring.transform.position.y);
        UICamera.Notify(ring.gameObject, "OnDragOver");
        // After OnDragOver, a drag of -153.6 screen units moves the ring down 2 world units, from
        // y 4 to y 2.
        UICamera.Notify(ring.gameObject, "OnDrag", new Vector2(0, -153.6f));
        Assert.Equal(2, ring.transform.position.y, 3);
        // Dragging out short of the limit plays slide-whistle-up, and the ring returns to y 4
        // within 0.4 s with its Animator on.
        UICamera.Notify(ring.gameObject, "OnDragOut");
        Assert.Equal("slide-whistle-up", Heard.Last());
        Run(0.4f);
        Assert.Equal(4, ring.transform.position.y, 3);
        Assert.True(ring.GetComponent<Animator>().enabled);
        UICamera.Notify(ring.gameObject, "OnDragOver");
        UICamera.Notify(ring.gameObject, "OnDrag", new Vector2(0, -153.6f));
        // Touching the limit trigger marks the ring as leaving and disables its collider. The
        // drag-out is still handled, and train-steam plays.
        Enter(ring.gameObject, ring.limitTrigger);
        Assert.True(ring.isLeave);
        Assert.False(ring.collider2D.enabled);
        Assert.True(UICamera.Notify(ring.gameObject, "OnDragOut"));
        Assert.Equal("train-steam", Heard.Last());
        // 2.1 s later the ring is at y 10 and ready again, with isLeave cleared and its collider
        // back on.
        Run(2.1f);
        Assert.Equal(10, ring.transform.position.y, 3);
        Assert.False(ring.isLeave);
        Assert.True(ring.collider2D.enabled);
    }

    /// <summary>
    /// Builds a solid, draggable monster under the given place, with an animated picture child. The
    /// slot test passes a null station.
    /// </summary>
    static SmallMonsterManage Monster(SmallMonsterStation station, Transform place)
    {
        GameObject monster = Build.Collider<BoxCollider2D>("Monster", place, solid: true);
        monster.AddComponent<UIDragObject>();
        SmallMonsterManage manage = monster.AddComponent<SmallMonsterManage>();
        manage._smallMonsterStation = station;
        manage.monsterPicture = Build.Sprite("Picture", monster.transform);
        manage.monsterPicture.AddComponent<Animator>();
        return manage;
    }

    /// <summary>
    /// Presses the monster, waits 0.3 s, sets its position directly and releases it there.
    /// </summary>
    static void Drag(SmallMonsterManage monster, Vector3 to)
    {
        UICamera.Notify(monster.gameObject, "OnPress", true);
        Run(0.3f);
        monster.transform.position = to;
        UICamera.Notify(monster.gameObject, "OnPress", false);
    }

    [Fact]
    public void MonstersJumpOrAreDraggedOntoTheTrainAndTheEmptyStationTurnsOff()
    {
        TrainMove train = Level();
        PullRing();
        SmallMonsterStation station = Build.Trigger("MonsterStation").AddComponent<SmallMonsterStation>();
        // Three places under the station at x 10, 11 and 12, with one monster in each.
        Transform[] places = Enumerable.Range(0, 3).Select(i => Build.Obj("Place", station.transform, 10 + i).transform).ToArray();
        SmallMonsterManage[] monsters = places.Select(p => Monster(station, p)).ToArray();
        StationWorkOnOff work = Build.Trigger("WorkZone").AddComponent<StationWorkOnOff>();
        work.workStartTrigger = Build.Trigger("WorkStart");
        StationOperationStop stop = Build.With<StationOperationStop>("OperationStop");
        stop.monsterStationPosition = places;
        stop._stationWorkOnOff = work;
        StationManage manage = Station(train, StationManage.StationKind.Monster);
        manage._smallMonsterStation = station;
        Run(0.04f);
        Enter(train.trainBodyHead, station.gameObject);
        // The head entering the monster station names its fourth slot Monstertransform_04.
        Assert.Equal("Monstertransform_04", station.monsterTransform[3].name);
        Enter(train.trainBodyHead, work.gameObject);
        Assert.True(work.workStartTrigger.activeSelf);
        // Within 0.06 s of the rear entering StationManage, the first monster is happy, but a
        // click is still refused.
        Enter(train.trainBodyRear, manage.gameObject);
        Run(0.06f);
        Assert.True(monsters[0].monsterPicture.GetComponent<Animator>().GetBool("isHappy"));
        Assert.False(UICamera.Notify(monsters[0].gameObject, "OnClick"));
        // 2 s later, a press, a release and a click send the monster onto the train. It ends up
        // parented to one of the slots, marked OnTrain, and one of the two jump sounds plays.
        Run(2);
        UICamera.Notify(monsters[0].gameObject, "OnPress", true);
        UICamera.Notify(monsters[0].gameObject, "OnPress", false);
        UICamera.Notify(monsters[0].gameObject, "OnClick");
        Run(1.5f);
        Assert.Contains(monsters[0].transform.parent, station.monsterTransform);
        Assert.Equal(SmallMonsterManage.MonsterPosition.OnTrain, monsters[0]._mosterPosition);
        Assert.Matches("^jump_tocar_[12]$", Heard.Last());

        // Dropped 0.2 right of and 1 above slot 4, the monster ends up under that slot.
        Drag(monsters[1], station.monsterTransform[3].position + new Vector3(0.2f, 1, 0));
        Run(1.5f);
        Assert.Same(station.monsterTransform[3], monsters[1].transform.parent);
        // Dropped far away at (-100, 40), the monster is discarded and its body stops being
        // kinematic.
        Drag(monsters[2], new Vector3(-100, 40, 0));
        Assert.Equal(SmallMonsterManage.MonsterPosition.Discard, monsters[2]._mosterPosition);
        Assert.False(monsters[2].rigidbody2D.isKinematic);
        Run(0.04f);
        // The head leaving the work zone turns off the start trigger and the zone's own collider.
        Engine.Exit(train.trainBodyHead.collider2D, work.collider2D);
        Assert.False(work.workStartTrigger.activeSelf);
        Assert.False(work.collider2D.enabled);
    }

    [Fact]
    public void OnASlotOnlyTheLastMonsterStaysUp()
    {
        PullRing();
        // Two monsters share one MonsterOnTrain slot and a Monster-tagged link trigger.
        Transform slot = Build.Obj("Slot").AddComponent<MonsterOnTrain>().transform;
        GameObject link = Build.Trigger("Link", slot, tag: "Monster");
        SmallMonsterManage first = Monster(null, slot), last = Monster(null, slot);
        first._mosterPosition = last._mosterPosition = SmallMonsterManage.MonsterPosition.OnTrain;
        Run(0.04f);
        // The first monster touching the link hides with its collider off, while the last one
        // stays OnTrain. Once the last is unparented, the first is back within 1 s at local y 0.
        Enter(first.gameObject, link);
        Run(0.04f);
        Assert.Equal(SmallMonsterManage.MonsterPosition.Hide, first._mosterPosition);
        Assert.False(first.collider2D.enabled);
        Assert.Equal(SmallMonsterManage.MonsterPosition.OnTrain, last._mosterPosition);
        last.transform.parent = null;
        Run(1);
        Assert.Equal(SmallMonsterManage.MonsterPosition.OnTrain, first._mosterPosition);
        Assert.True(first.collider2D.enabled);
        Assert.Equal(0, first.transform.localPosition.y, 3);
    }

    static RockerBarSwitch Switch()
    {
        if (GameObject.FindWithTag("PullRing") == null) PullRing();
        SwitchRoadManage sw = Build.Trigger("Switch").AddComponent<SwitchRoadManage>();
        sw.collider2D.enabled = false;
        sw.m_LeftTrigger = Build.Trigger("SwitchLeft");
        sw.trafficLightAnim = Build.With<Animator>("Light");
        sw.cameraTargetPosition = new Vector3(30, 5, 0);
        sw.targetTerrain = new[] { Build.Collider<PolygonCollider2D>("Track", solid: true) };
        // The red bar draws at order 9 up and 1 down, and the dock at 8 up and 2 down.
        sw._spriteOrdeManage = new SwitchRoadManage.SpriteOrdeManage { redBarSprite = Build.With<SpriteRenderer>("RedBar"), barUpOrde = 9, barDownOrde = 1,
            rockerBarDockSprite = Build.With<SpriteRenderer>("Dock"), dockUpOrde = 8, dockDownOrde = 2 };
        sw.m_RockerBar = Build.Collider<BoxCollider2D>("RockerBar", null, 30, 5);
        sw.m_RockerBar.AddComponent<TweenScale>();
        // The recognizer reports drags as OnDragBarMove, and RockerBarSwitch handles that message.
        sw.m_RockerBar.AddComponent<DragRecognizer>().EventMessageName = "OnDragBarMove";
        RockerBarSwitch bar = sw.m_RockerBar.AddComponent<RockerBarSwitch>();
        bar._SwitchRoadManage = sw;
        bar._bodyRotation = sw._spriteOrdeManage.redBarSprite.gameObject.AddComponent<BodyRotation>();
        bar._counter = Find<Counter>("Counter");
        Run(0.2f);
        return bar;
    }

    [Fact]
    public void LeverStartsLeftOnEvenPlays()
    {
        // With the E_01 pref set to 1, the lever starts Left: the track collider is solid and the
        // lever stands at 45 degrees.
        PlayerPrefs.SetInt("E_01", 1);
        Level();
        RockerBarSwitch bar = Switch();
        Assert.Equal(RockerBarSwitch.RockerBarState.Left, bar._rockerBarState);
        Assert.False(bar._SwitchRoadManage.targetTerrain[0].collider2D.isTrigger);
        Assert.Equal(45, bar.transform.rotation.eulerAngles.z, 2);
    }

    [Fact]
    public void TrackSwitchStopsTheTrainLetsTheLeverTurnTheTrackAndReleasesIt()
    {
        TrainMove train = Level();
        DragPullRing ring = PullRing();
        RockerBarSwitch bar = Switch();
        SwitchRoadManage sw = bar._SwitchRoadManage;
        // With no pref, the lever starts Right, the track collider is a trigger so it does not
        // block, and the red bar draws at its up order of 9.
        Assert.Equal(RockerBarSwitch.RockerBarState.Right, bar._rockerBarState);
        Assert.True(sw.targetTerrain[0].collider2D.isTrigger);
        Assert.Equal(9, sw._spriteOrdeManage.redBarSprite.sortingOrder);

        // The left trigger turns the light red, and the switch itself stops the train.
        Enter(train.trainBodyHead, sw.m_LeftTrigger);
        Assert.True(sw.trafficLightAnim.GetBool("isRed"));
        Enter(train.trainBodyHead, sw.gameObject);
        Assert.True(train.stopMove);
        // By 2.9 s the lever is scaling in with its collider still off; it becomes touchable
        // within 0.5 s more.
        Run(2.9f);
        Assert.True(sw.m_RockerBar.GetComponent<TweenScale>().enabled);
        Assert.False(sw.m_RockerBar.collider2D.enabled);
        Run(0.5f);
        Assert.True(sw.m_RockerBar.collider2D.enabled);
        // A drag gesture 100 pixels above the lever's screen point and moving 50 to the left is
        // raised directly on the recognizer.
        Vector2 screen = Camera.main.WorldToScreenPoint(sw.m_RockerBar.transform.position);
        sw.m_RockerBar.GetComponent<DragRecognizer>().Raise(new DragGesture { Phase = ContinuousGesturePhase.Updated, Position = screen + new Vector2(0, 100), DeltaMove = new Vector2(-50, 0) });
        Run(0.2f);
        // Within 0.2 s the lever is Left, the track is solid, the dock drops to its down order of
        // 2, and track_change has played.
        Assert.Equal(RockerBarSwitch.RockerBarState.Left, bar._rockerBarState);
        Assert.False(sw.targetTerrain[0].collider2D.isTrigger);
        Assert.Equal(2, sw._spriteOrdeManage.rockerBarDockSprite.sortingOrder);
        Assert.Contains("track_change", Heard);

        // The ring release disables the lever's recognizer. 4.3 s later the light is no longer
        // red, bleeps_loop is the last sound, and the player drives again.
        Enter(ring.gameObject, ring.limitTrigger);
        Run(0.04f);
        Assert.False(sw.m_RockerBar.GetComponent<DragRecognizer>().enabled);
        Run(4.3f);
        Assert.False(sw.trafficLightAnim.GetBool("isRed"));
        Assert.Equal("bleeps_loop", Heard.Last());
        Assert.Equal(TrainMove.TrainControl.PlayerControl, train._trainControl);
    }
}
