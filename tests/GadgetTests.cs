/*
 * Builds small scenes around single game gadgets, wires their public fields by hand, advances
 * simulated time with Run and delivers contacts with Enter, Engine.Exit or Click, then asserts on
 * object state, physics values and the sounds recorded in Heard. Most tests follow the same order:
 * build and wire, take one short Run so each component's setup has taken effect (the asserts right
 * after it depend on that), then send contacts and run longer spans to let timed effects finish.
 * Level() supplies a train for the tests that need one. Heard keeps sound names in the order they
 * were played, and several tests skip its first two entries before comparing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GadgetTests : GameTest
{
    /// <summary>
    /// Builds a trigger named after the tag plus "Part" and carrying that tag. Tests send one
    /// tagged "Player" and one tagged "TrainBox" to check that a gadget reacts only to the right
    /// tag.
    /// </summary>
    static GameObject Tagged(string tag) => Build.Trigger(tag + "Part", tag: tag);
    /// <summary>
    /// Being a property, each read builds a new object, so two reads in one test give two separate
    /// contacts.
    /// </summary>
    static GameObject Player => Tagged("Player");
    /// <summary>
    /// Sets the head car's horizontal velocity, then runs 0.04 s so a later contact sees the new
    /// speed. Rigidbody2D.Simulate moves a non-kinematic body by velocity times dt: with x = 3 that
    /// is 0.12 units over this step.
    /// </summary>
    static void SetSpeed(TrainMove train, float x)
    {
        train.trainBodyHead.rigidbody2D.velocity = new Vector2(x, 0);
        Run(0.04f);
    }
    /// <summary>
    /// Registers the object as a named asset through Engine.Asset. Copies made from it are later
    /// looked up by that name plus "(Clone)".
    /// </summary>
    static GameObject Prefab(string name, GameObject go)
    {
        Engine.Asset(name, go);
        return go;
    }
    /// <summary>
    /// Tests that pass enabled false check that the gadget switches the Animator on itself.
    /// </summary>
    static GameObject WithAnimator(string name, bool enabled = true)
    {
        GameObject go = Build.Obj(name);
        go.AddComponent<Animator>().enabled = enabled;
        return go;
    }

    [Fact]
    public void AddForceToTrainTakesThePushThroughFourStages()
    {
        TrainMove train = Level();
        AddForceToTrain push = Build.With<AddForceToTrain>("Push");
        // Builds the four stage triggers Stage1 to Stage4. The tuple assignment that follows wires
        // them into the four fields in index order.
        GameObject[] stage = Enumerable.Range(1, 4).Select(i => Build.Trigger("Stage" + i)).ToArray();
        (push.m_FirstTrigger, push.m_SecondTrigger, push.m_ThirdTrigger, push.m_ForthTrigger) = (stage[0], stage[1], stage[2], stage[3]);
        push.leftTerrain = Build.Collider<PolygonCollider2D>("LeftTerrain");
        push.rightTerrain = Build.Collider<PolygonCollider2D>("RightTerrain", solid: true);
        push.rightTerrain.AddComponent<Ferr2DT_PathTerrain>();
        push.rightTerrain.AddComponent<Renderer>();
        push._speedUpRail = Build.With<SpeedUpRail>("Rail");
        push._speedUpRail.firstObj = Build.Obj("Arrow1");
        push._speedUpRail.secondObj = Build.Obj("Arrow2");
        push._speedUpRail.rail = Build.With<SpriteRenderer>("RailSprite");
        push._speedUpRail.sign = new[] { Build.With<SpriteRenderer>("Sign") };
        // After setup, the right terrain's sorting order is 21 and the second stage is inactive,
        // so the stages open one after another.
        Run(0.04f);
        Assert.Equal(21, push.rightTerrain.renderer.sortingOrder);
        Assert.False(stage[1].activeSelf);
        // The first stage hands the train to PCControl with pcControlSpeed 18.
        Enter(train.trainBodyHead, stage[0]);
        Assert.Equal(TrainMove.TrainControl.PCControl, train._trainControl);
        Assert.Equal(18, train.pcControlSpeed);
        // The second stage makes the left terrain solid. After 0.1 s the head car is moving faster
        // than 1 along x and the middle car's gravity scale is 0.
        Enter(train.trainBodyHead, stage[1]);
        Assert.False(push.leftTerrain.collider2D.isTrigger);
        Run(0.1f);
        Assert.True(train.trainBodyHead.rigidbody2D.velocity.x > 1);
        Assert.Equal(0, train.trainBodyMiddle.rigidbody2D.gravityScale);
        // The third stage turns the right terrain into a trigger, raises the sorting orders to 42
        // and 44, restores gravity to 1 and gives control back to the player.
        Enter(train.trainBodyHead, stage[2]);
        Assert.True(push.rightTerrain.collider2D.isTrigger);
        Assert.Equal(42, push.rightTerrain.renderer.sortingOrder);
        Assert.Equal(44, push._speedUpRail.sign[0].sortingOrder);
        Assert.Equal(1, train.trainBodyMiddle.rigidbody2D.gravityScale);
        Assert.Equal(TrainMove.TrainControl.PlayerControl, train._trainControl);
        // Simulate changes velocity only through accumulated force. An equal reading after 0.1 s
        // therefore shows that nothing pushed the head car, or set its velocity, during that span.
        float speed = train.trainBodyHead.rigidbody2D.velocity.x;
        Run(0.1f);
        Assert.Equal(speed, train.trainBodyHead.rigidbody2D.velocity.x);
        // The rear car entering the fourth stage blocks backing and stops the train. Leaving that
        // stage allows backing again.
        Enter(train.trainBodyRear, stage[3]);
        Assert.False(train.canBack);
        Assert.True(train.stopMove);
        Engine.Exit(train.trainBodyRear.collider2D, stage[3].collider2D);
        Assert.True(train.canBack);
    }

    [Fact]
    public void BackgroundMovesOnlyForThePlayer()
    {
        BackGroundTurns back = Build.With<BackGroundTurns>("Back");
        back.m_Trigger = Build.Trigger("BackTrigger");
        Run(0.04f);
        // The TrainBox contact must leave the background at x 0. Only the Player moves it, to 70.4
        // (checked to 3 decimals).
        Enter(Tagged("TrainBox"), back.m_Trigger);
        Assert.Equal(0, back.transform.position.x);
        Enter(Player, back.m_Trigger);
        Assert.Equal(70.4f, back.transform.position.x, 3);
    }

    static BallTriggerManage Ball(BallTriggerManage.BallType type)
    {
        // The ball gets a solid circle collider named after its type and a SpriteRenderer, so its
        // fade can be read from the color's alpha.
        GameObject ball = Build.Collider<CircleCollider2D>(type.ToString(), solid: true);
        ball.AddComponent<SpriteRenderer>();
        BallTriggerManage manage = ball.AddComponent<BallTriggerManage>();
        manage.ballType = type;
        return manage;
    }

    [Fact]
    public void SmallBallFadesAndHidesWhileABigOneOnlyStopsColliding()
    {
        TrainMove train = Level();
        BallTriggerManage small = Ball(BallTriggerManage.BallType.SmallColourBall), big = Ball(BallTriggerManage.BallType.BigFigureBall);
        Run(0.04f);
        Enter(small.gameObject, train.trainBodyHead);
        Enter(big.gameObject, train.trainBodyMiddle);
        // The small ball hitting the head car and the big one hitting the middle car give
        // "balloon" then "ball_hit", in that order, after the first two heard entries.
        Assert.Equal(new[] { "balloon", "ball_hit" }, Heard.Skip(2));
        // Over 3.5 s the small ball starts fading (alpha below 1). Within another 0.7 s it is
        // deactivated.
        Run(3.5f);
        Assert.True(small.GetComponent<SpriteRenderer>().color.a < 1);
        Run(0.7f);
        Assert.False(small.gameObject.activeSelf);
        Run(2);
        // A second hit from the big ball plays no second "ball_hit", since Assert.Single needs
        // exactly one match. The big ball stays active and fully opaque throughout.
        Enter(big.gameObject, train.trainBodyMiddle);
        Assert.Single(Heard, "ball_hit");
        Assert.True(big.gameObject.activeSelf);
        Assert.Equal(1, big.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void BalloonDriftsAndBurstsOnceIntoOneCandy()
    {
        GameObject go = Build.Collider<CircleCollider2D>("Balloon");
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Animator>();
        Balloon balloon = go.AddComponent<Balloon>();
        balloon.candy = Enumerable.Range(0, 4).Select(i => Prefab("Candy" + i, Build.Obj("Candy" + i))).ToArray();
        // Three seconds is enough for the balloon's own code to give its body a non-zero velocity.
        Run(3);
        Assert.True(go.rigidbody2D.velocity.magnitude > 0);
        // Two clicks must burst it only once: one "ballon_break" sound, isBreak set on its
        // Animator, and exactly one of the four candy prefabs cloned.
        Click(go);
        Click(go);
        Assert.Single(Heard, "ballon_break");
        Assert.True(go.GetComponent<Animator>().GetBool("isBreak"));
        Assert.Equal(1, Enumerable.Range(0, 4).Count(i => Find("Candy" + i + "(Clone)") != null));
        // Within 1.1 s after the burst the Balloon component is destroyed. The test expects the
        // destroyed component to compare equal to null.
        Run(1.1f);
        Assert.True(balloon == null);
    }

    [Fact]
    public void BigBallDropTurnsItsBarForThePlayerOnce()
    {
        BigBallDrop drop = Build.With<BigBallDrop>("Drop");
        drop.rotationBar = Build.Obj("Bar");
        drop.m_Trigger = Build.Trigger("DropTrigger");
        Run(0.04f);
        // A TrainBox contact leaves the trigger active. The Player deactivates it, so the drop
        // happens once.
        Enter(Tagged("TrainBox"), drop.m_Trigger);
        Assert.True(drop.m_Trigger.activeSelf);
        Enter(Player, drop.m_Trigger);
        Assert.False(drop.m_Trigger.activeSelf);
        Run(1.1f);
        // After 1.1 s the bar has turned to 180 degrees about z, checked to 2 decimals.
        Assert.Equal(180, drop.rotationBar.transform.rotation.eulerAngles.z, 2);
    }

    [Fact]
    public void MudTintsTheWheelsTheBodyOnceBothTouchAndWaterWashesItOff()
    {
        BodyFilthShow body = Level().GetComponent<BodyFilthShow>();
        GameObject soil = Tagged("Soil");
        // The mud color goes on the soil's Water component as _Color. The wheel tint is expected
        // to copy it exactly.
        Color mud = new Color(0.4f, 0.3f, 0.2f, 1);
        soil.AddComponent<Water>()._Color = mud;
        Run(0.04f);
        StickFilth front = body._stickFilth[0];
        // One wheel in the soil shows its wheel filth and particles, tints them with the mud color
        // and sets isShow. The body filth stays hidden after 0.3 s.
        Enter(front.gameObject, soil);
        Assert.True(front.wheelFilth.activeSelf && front.filthParticle.activeSelf);
        Assert.Equal(mud, front.wheelFilth.GetComponent<SpriteRenderer>().color);
        Assert.True(front.wheelFilth.GetComponent<Animator>().GetBool("isShow"));
        Run(0.3f);
        Assert.False(front.bodyFilth.activeSelf);
        // A second wheel (index 2) touching the soil shows body filth on every StickFilth within
        // 0.3 s.
        Enter(body._stickFilth[2].gameObject, soil);
        Run(0.3f);
        Assert.All(body._stickFilth, f => Assert.True(f.bodyFilth.activeSelf));
        // Leaving the soil stops that wheel's particles at once. A Water-tagged contact then
        // clears both of its filth objects within 2.2 s, while wheel 2's body filth stays on.
        Engine.Exit(front.collider2D, soil.collider2D);
        Assert.False(front.filthParticle.activeSelf);
        Enter(front.gameObject, Tagged("Water"));
        Run(2.2f);
        Assert.False(front.wheelFilth.activeSelf || front.bodyFilth.activeSelf);
        Assert.True(body._stickFilth[2].bodyFilth.activeSelf);
    }

    [Fact]
    public void BridgeCarriesTheTrainAcrossAndBack()
    {
        TrainMove train = Level();
        BridgeMove bridge = Build.With<BridgeMove>("Bridge");
        bridge.toPostionX = 4;
        // The bridge is given the train registered on SceneManage._instance. The test reads that
        // same train's position below.
        bridge.m_Train = SceneManage._instance.m_Train;
        Run(0.04f);
        // Both flags are set only after the setup run. Setting them earlier would let the bridge's
        // setup see them.
        bridge.isFollow = bridge.isStart = true;
        float trainX = bridge.m_Train.transform.position.x;
        Run(1);
        Assert.Equal(TrainMove.TrainControl.NobodyControl, train._trainControl);
        // While it follows the bridge, the train takes no control, and it has moved along x by
        // exactly the bridge's x. That works because the bridge starts at 0.
        Assert.Equal(bridge.transform.position.x, bridge.m_Train.transform.position.x - trainX, 3);
        // Within 2.1 s the bridge reaches toPostionX 4, control returns to the player and stopMove
        // is cleared.
        Run(1.1f);
        Assert.Equal(4, bridge.transform.localPosition.x, 3);
        Assert.Equal(TrainMove.TrainControl.PlayerControl, train._trainControl);
        Assert.False(train.stopMove);
        // Setting isBack brings the bridge back to 0 within 2.1 s, and the flag clears itself once
        // it arrives.
        bridge.isBack = true;
        Run(2.1f);
        Assert.Equal(0, bridge.transform.localPosition.x, 3);
        Assert.False(bridge.isBack);
    }

    [Fact]
    public void CakeCreamsTheCarThatHitsItAndWaterWashesTheCreamOff()
    {
        TrainMove train = Level();
        // Each car holds its own CreamManage. Only the head car's, the one that touched the cake,
        // may show cream.
        CreamManage head = train.trainBodyHead.GetComponentInChildren<CreamManage>(), middle = train.trainBodyMiddle.GetComponentInChildren<CreamManage>();
        GameObject headCenter = train.trainBodyHead.transform.FindChild("Center").gameObject;
        CakeManage cake = Build.Trigger("Cake").AddComponent<CakeManage>();
        cake._cakeKind = CakeManage.CakeKind.PinkCake;
        cake.gameObject.AddComponent<Animator>();
        cake._leftParticleSystem = Build.With<ParticleSystem>("LeftSplash");
        cake._rightParticleSystem = Build.With<ParticleSystem>("RightSplash");
        Run(0.04f);
        // The head car's body touches the cake first, then its "Center" child. The creaming
        // asserts come after the Center contact.
        Enter(train.trainBodyHead, cake.gameObject);
        Enter(headCenter, cake.gameObject);
        // Cream and Sweet appear on the head car only. The cake plays "Cake Animation", and its
        // right splash plays at start speed 7 with the sound "mud_splat_cake".
        Assert.True(head.transform.FindChild("Cream").gameObject.activeSelf);
        Assert.True(head.transform.FindChild("Sweet").gameObject.activeSelf);
        Assert.False(middle.transform.FindChild("Cream").gameObject.activeSelf);
        Assert.Equal("Cake Animation", cake.GetComponent<Animator>().playing);
        Assert.True(cake._rightParticleSystem.isPlaying);
        Assert.Equal(7, cake._rightParticleSystem.startSpeed);
        Assert.Equal("mud_splat_cake", Heard.Last());
        // Water fades the cream: alpha is between 0.3 and 0.7 after 0.5 s, and both Cream and
        // Sweet are hidden after 1.1 s in all.
        Enter(head.gameObject, Tagged("Water"));
        Run(0.5f);
        Assert.InRange(head.transform.FindChild("Cream").GetComponent<SpriteRenderer>().color.a, 0.3f, 0.7f);
        Run(0.6f);
        Assert.False(head.transform.FindChild("Cream").gameObject.activeSelf);
        Assert.False(head.transform.FindChild("Sweet").gameObject.activeSelf);
        // Touching the cake again restores full alpha within one Engine.Step. Alpha is still 1
        // after another second, so the fade does not come back without water.
        Enter(headCenter, cake.gameObject);
        Engine.Step();
        Assert.Equal(1, head.transform.FindChild("Cream").GetComponent<SpriteRenderer>().color.a);
        Run(1);
        Assert.Equal(1, head.transform.FindChild("Cream").GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void CloudDriftsRightAndWraps()
    {
        CloudMove cloud = Build.With<CloudMove>("Cloud");
        // After 1 s the cloud's x lies between 0.28 and 0.31, which means it drifts right at about
        // 0.3 units per second.
        Run(1);
        Assert.InRange(cloud.transform.localPosition.x, 0.28f, 0.31f);
        // Placed at x 20, a single frame wraps it to -20.
        cloud.transform.localPosition = new Vector3(20, 1, 0);
        Run(Engine.FrameTime);
        Assert.Equal(-20, cloud.transform.localPosition.x);
    }

    [Fact]
    public void RockShakesDropsAndCrumblesOnTheGround()
    {
        GameObject rock = Build.Collider<PolygonCollider2D>("Rock");
        rock.AddComponent<Rigidbody2D>();
        rock.AddComponent<TweenRotation>();
        CrushedStonesEffect effect = rock.AddComponent<CrushedStonesEffect>();
        effect.m_Trigger = Build.Trigger("RockTrigger");
        effect.stone = Enumerable.Range(0, 2).Select(i => Build.Collider<PolygonCollider2D>("Stone", rock.transform, solid: true)).ToArray();
        foreach (GameObject stone in effect.stone) { stone.AddComponent<Rigidbody2D>(); stone.AddComponent<SpriteRenderer>(); }
        effect._spriteRenderer = new SpriteRenderer[2];
        Run(0.04f);
        // After setup the stones are kinematic and have no active collider until the rock falls.
        Assert.True(effect.stone[0].rigidbody2D.isKinematic);
        Assert.False(effect.stone[0].collider2D.enabled);
        // The Player sets off the shake (TweenRotation enabled, "rock_crack"). Within 0.5 s the
        // rock and its stones stop being kinematic.
        Enter(Player, effect.m_Trigger);
        Assert.True(rock.GetComponent<TweenRotation>().enabled);
        Assert.Equal("rock_crack", Heard.Last());
        Run(0.5f);
        Assert.False(rock.rigidbody2D.isKinematic || effect.stone[1].rigidbody2D.isKinematic);
        // Landing on Terrain switches the rock's collider off and the stones' colliders on, with
        // one of "rocks_hit_1" or "rocks_hit_2".
        Enter(rock, Tagged("Terrain"));
        Assert.False(rock.collider2D.enabled);
        Assert.True(effect.stone[1].collider2D.enabled);
        Assert.Matches("^rocks_hit_[12]$", Heard.Last());
        // Over the next second the stones shrink below scale 1. After one more second the effect
        // component is destroyed.
        Run(1);
        Assert.True(effect.stone[0].transform.localScale.x < 1);
        Run(1);
        Assert.True(effect == null);
    }

    static DestoryFood Food(DestoryFood.FoodKind kind)
    {
        // Each food is a solid box tagged "Food" with its kind set. Two LeftFood items let the
        // test check a food-on-food contact.
        DestoryFood food = Build.Collider<BoxCollider2D>(kind.ToString(), tag: "Food", solid: true).AddComponent<DestoryFood>();
        food._foodKind = kind;
        return food;
    }

    [Fact]
    public void SweetsPassThroughCarBedsOtherFoodLandsAndAllGoAtTheirLimits()
    {
        TrainMove train = Level();
        DestoryFood sweet = Food(DestoryFood.FoodKind.Sweet), left = Food(DestoryFood.FoodKind.LeftFood), other = Food(DestoryFood.FoodKind.LeftFood);
        GameObject bed = train.trainBodyMiddle.transform.FindChild("Bed").gameObject;
        int bedHits = 0;
        // Counts trigger contacts that reach the bed's Collider2DEvent listeners. Only one of the
        // next two contacts, sweet and left food, may get through.
        Collider2DEvent.Get(bed).Event_TriggerEnter2D += (go, o) => bedHits++;
        Run(0.04f);
        Enter(sweet.gameObject, bed);
        Enter(left.gameObject, bed);
        Assert.Equal(1, bedHits);
        // Contacts with a wheel, the head car twice, and another food must yield exactly
        // "cartoon_hit4", "cartoon_hit1", "cartoon_hit1" after the first two heard entries.
        Enter(sweet.gameObject, train.Wheels[0]);
        Enter(sweet.gameObject, train.trainBodyHead);
        Enter(sweet.gameObject, train.trainBodyHead);
        Enter(left.gameObject, other.gameObject);
        Assert.Equal(new[] { "cartoon_hit4", "cartoon_hit1", "cartoon_hit1" }, Heard.Skip(2));
        GameObject terrain = Find("Terrain");
        // On Terrain the sweet stays, while the other LeftFood is gone within 3 s. The food that
        // reaches "FoodLimit" is destroyed by the next frame.
        Enter(sweet.gameObject, terrain);
        Enter(other.gameObject, terrain);
        Enter(left.gameObject, Build.Trigger("FoodLimit"));
        Run(Engine.FrameTime);
        Assert.True(left == null);
        Run(3);
        Assert.True(other == null);
        Assert.False(sweet == null);
    }

    [Fact]
    public void BoxMonsterPopsForAFastTrainAndHidesWhenTapped()
    {
        TrainMove train = Level();
        MonsterBoxManage box = Build.Collider<BoxCollider2D>("Box").AddComponent<MonsterBoxManage>();
        box._boxMonsterKind = MonsterBoxManage.BoxMonsterKind.blue;
        box.gameObject.AddComponent<Animator>();
        box.m_Trigger = Build.Trigger("BoxTrigger");
        Run(0.04f);
        // The box's collider starts off. A train at its Level speed does not call the monster out.
        Assert.False(box.collider2D.enabled);
        Enter(train.trainBodyHead, box.m_Trigger);
        Assert.False(box.GetComponent<Animator>().GetBool("isCome"));
        // At speed 3 the same trigger sets isCome and turns itself off. After 0.7 s "monster_3"
        // plays.
        SetSpeed(train, 3);
        Enter(train.trainBodyHead, box.m_Trigger);
        Assert.True(box.GetComponent<Animator>().GetBool("isCome"));
        Assert.False(box.m_Trigger.activeSelf);
        Run(0.7f);
        Assert.Equal("monster_3", Heard.Last());
        // A click clears isCome with "mst_oh3". After 1.1 s the collider is off again and the
        // trigger is back on, so the box can pop again.
        Click(box.gameObject);
        Assert.False(box.GetComponent<Animator>().GetBool("isCome"));
        Assert.Equal("mst_oh3", Heard.Last());
        Run(1.1f);
        Assert.False(box.collider2D.enabled);
        Assert.True(box.m_Trigger.activeSelf);
    }

    [Fact]
    public void MovingRailCarriesTheTrainOverAndBack()
    {
        TrainMove train = Level();
        MoveManage move = Build.With<MoveManage>("Move");
        move.m_MoveRail = Build.Obj("MoveRail");
        move.m_MoveRail.AddComponent<BodyMove>().toPosition = new Vector2(10, 0);
        move.m_leftTrigger = Build.Trigger("MoveLeft");
        move.m_rightTrigger = Build.Trigger("MoveRight");
        Run(0.04f);
        // The left trigger starts inactive, so the first trip must start from the right trigger.
        Assert.False(move.m_leftTrigger.activeSelf);
        // The train loses control and is parented to the rail so it rides along. "machine_move"
        // plays by 0.7 s, and the rail reaches x 10 within a further 2 s.
        Enter(train.trainBodyHead, move.m_rightTrigger);
        Assert.Equal(TrainMove.TrainControl.NobodyControl, train._trainControl);
        Assert.Same(move.m_MoveRail.transform, train.transform.parent);
        Run(0.7f);
        Assert.Equal("machine_move", Heard.Last());
        Run(2);
        Assert.Equal(10, move.m_MoveRail.transform.position.x, 3);
        // After arrival the train gets player control back and loses its parent.
        Run(0.6f);
        Assert.Equal(TrainMove.TrainControl.PlayerControl, train._trainControl);
        Assert.Null(train.transform.parent);
        // The rear car entering the left trigger sends the rail back to x 0 within 2.7 s.
        Enter(train.trainBodyRear, move.m_leftTrigger);
        Run(2.7f);
        Assert.Equal(0, move.m_MoveRail.transform.position.x, 3);
    }

    [Fact]
    public void MouthOpensForThePlayerAndClosesBehind()
    {
        OpenMouseManage mouth = Build.With<OpenMouseManage>("Mouth");
        mouth.target = Build.Obj("Jaw");
        mouth.m_leftTrigger = Build.Trigger("MouthLeft");
        mouth.m_rightTrigger = Build.Trigger("MouthRight");
        // With no contact the jaw rests at 359.9 degrees about z. The Player at the right trigger
        // opens it to 330, and at the left trigger closes it again.
        Run(1.1f);
        Assert.Equal(359.9f, mouth.target.transform.rotation.eulerAngles.z, 2);
        Enter(Player, mouth.m_rightTrigger);
        Run(1.1f);
        Assert.Equal(330, mouth.target.transform.rotation.eulerAngles.z, 2);
        Enter(Player, mouth.m_leftTrigger);
        Run(1.1f);
        Assert.Equal(359.9f, mouth.target.transform.rotation.eulerAngles.z, 2);
        // Each move plays exactly one sound, so only "mouth_open" and "mouth_close" are heard.
        Assert.Equal(new[] { "mouth_open", "mouth_close" }, Heard);
    }

    [Fact]
    public void FenceFallsAndGoes()
    {
        GameObject fence = Build.Obj("Fence");
        fence.AddComponent<Rigidbody2D>();
        OrangeBridgeFenceFall fall = fence.AddComponent<OrangeBridgeFenceFall>();
        fall.frontFenceAnimtor = Build.With<Animator>("Front");
        fall.backFenceAnimtor = Build.With<Animator>("Back");
        fall.m_Trigger = Build.Trigger("FenceTrigger");
        Run(0.04f);
        // After setup the fence is kinematic and its front Animator is off.
        Assert.True(fence.rigidbody2D.isKinematic);
        Assert.False(fall.frontFenceAnimtor.enabled);
        // The Player starts both Animators with "rusty_handle_turn". About 0.9 s later the fence
        // drops, and within 2 more seconds it is destroyed.
        Enter(Player, fall.m_Trigger);
        Assert.True(fall.frontFenceAnimtor.enabled && fall.backFenceAnimtor.enabled);
        Assert.Equal("rusty_handle_turn", Heard.Last());
        Run(0.9f);
        Assert.False(fence.rigidbody2D.isKinematic);
        Run(2);
        Assert.True(fence == null);
    }

    [Fact]
    public void BubblesSpawnDriftAndPopOnTheTrainOrWithAge()
    {
        GameObject pop = Build.Collider<CircleCollider2D>("Pop");
        pop.AddComponent<Rigidbody2D>();
        pop.AddComponent<Animator>().enabled = false;
        pop.AddComponent<POPAnimation>();
        POPspawn spawn = Build.With<POPspawn>("Spawner");
        // The spawner copies this prefab with exitTime 2. Copies become children of the spawner,
        // in creation order.
        spawn.POP = Prefab("Pop", pop);
        spawn.exitTime = 2;
        Run(0.04f);
        Transform first = spawn.transform.GetChild(0);
        // The first bubble's scale lies between 0.6 and 0.9. By 0.74 s a second bubble exists, and
        // the first drifts left.
        Assert.InRange(first.localScale.x, 0.6f, 0.9f);
        Run(0.7f);
        Assert.Equal(2, spawn.transform.childCount);
        Assert.True(first.GetComponent<Rigidbody2D>().velocity.x < 0);
        Transform second = spawn.transform.GetChild(1);
        // The Player bursts the second bubble with "big_bubble_pop" and starts its Animator.
        // Within 1.1 s it is destroyed.
        Enter(Player, second.gameObject);
        Assert.Equal("big_bubble_pop", Heard.Last());
        Assert.True(second.GetComponent<Animator>().enabled);
        Run(1.1f);
        Assert.True(second == null);
        // The first bubble pops by itself with age (its Animator is on by 1.44 s), and it is gone
        // a second later.
        Run(0.3f);
        Assert.True(first.GetComponent<Animator>().enabled);
        Run(1);
        Assert.True(first == null);
    }

    [Fact]
    public void FireworksOpenTheirCapsAndPlayForThePlayer()
    {
        ParticleControl fireworks = Build.Trigger("Fireworks").AddComponent<ParticleControl>();
        fireworks.cap = new[] { Build.Sprite("Cap") };
        fireworks.capSprite = new[] { new Sprite(), new Sprite() };
        fireworks.m_particle = new[] { Build.With<ParticleSystem>("Spark") };
        Run(0.04f);
        // After setup the cap shows the first capSprite.
        Assert.Same(fireworks.capSprite[0], fireworks.cap[0].GetComponent<SpriteRenderer>().sprite);
        // The Player deactivates the fireworks trigger, swaps the cap to the second sprite and
        // plays one of "fireworks_1" to "fireworks_3".
        Enter(Player, fireworks.gameObject);
        Assert.False(fireworks.gameObject.activeSelf);
        Assert.Same(fireworks.capSprite[1], fireworks.cap[0].GetComponent<SpriteRenderer>().sprite);
        Assert.Matches("^fireworks_[123]$", Heard.Last());
        // By 0.6 s the cap is hidden and the spark system is playing.
        Run(0.6f);
        Assert.False(fireworks.cap[0].activeSelf);
        Assert.True(fireworks.m_particle[0].isPlaying);
    }

    [Fact]
    public void ParticleOrderSetsTheNewOrOldRenderersOrder()
    {
        GameObject fresh = Build.Obj("New"), old = Build.Obj("Old");
        fresh.AddComponent<ParticleSystem>();
        fresh.AddComponent<Renderer>();
        // With isnew set, the object with a ParticleSystem and a Renderer gets sorting order 29.
        // The ParticleRenderer object takes its Orde value, 7.
        fresh.AddComponent<ParticleOrde>().isnew = true;
        old.AddComponent<ParticleRenderer>();
        old.AddComponent<ParticleOrde>().Orde = 7;
        Run(0.04f);
        Assert.Equal(29, fresh.renderer.sortingOrder);
        Assert.Equal(7, old.renderer.sortingOrder);
    }

    [Fact]
    public void RotatingBridgeAndRailSwingOnTheirSpringsAndTheBridgeHitsTheGroundFast()
    {
        TrainMove train = Level();
        RotationBridge bridge = Build.With<RotationBridge>("Bridge");
        RotationRail rail = Build.With<RotationRail>("Rail");
        bridge.m_leftTrigger = Build.Trigger("BridgeLeft");
        bridge.m_rightTrigger = Build.Trigger("BridgeRight");
        bridge.roadCollider = Build.Collider<BoxCollider2D>("Road", solid: true);
        rail.m_leftTrigger = Build.Trigger("RailLeft");
        rail.m_rightTrigger = Build.Trigger("RailRight");
        bridge._springJoint = Build.With<SpringJoint2D>("BridgeSpring");
        rail._springJoint = Build.With<SpringJoint2D>("RailSpring");
        bridge._springJoint.enabled = rail._springJoint.enabled = false;
        Run(0.04f);
        // The left triggers of both switch their springs on, and the right triggers switch them
        // off.
        Enter(train.trainBodyHead, bridge.m_leftTrigger);
        Enter(train.trainBodyHead, rail.m_leftTrigger);
        Assert.True(bridge._springJoint.enabled && rail._springJoint.enabled);
        Enter(train.trainBodyHead, bridge.m_rightTrigger);
        Enter(train.trainBodyHead, rail.m_rightTrigger);
        Assert.False(bridge._springJoint.enabled || rail._springJoint.enabled);
        // The road hitting Terrain at the Level speed makes no sound. After SetSpeed 3 it plays
        // "bridge_hit", which follows "rotate_down" and "track_change" after the first two heard
        // entries.
        Enter(bridge.roadCollider, Find("Terrain"));
        SetSpeed(train, 3);
        Enter(bridge.roadCollider, Find("Terrain"));
        Assert.Equal(new[] { "rotate_down", "track_change", "bridge_hit" }, Heard.Skip(2));
    }

    [Fact]
    public void SmallBallsDropInBatchesAndAFastTrainOpensThePlug()
    {
        TrainMove train = Level();
        SmallBallDrop drop = Build.With<SmallBallDrop>("BallDrop");
        drop.m_Trigger = Build.Trigger("PlugTrigger");
        // The chute is placed at y 5. Each batch drops smallBallNum (3) copies as children of the
        // dropper.
        drop.smallBall = Prefab("SmallBall", Build.Obj("SmallBall"));
        drop.clonePosition = Build.Obj("Chute", null, 0, 5).transform;
        drop.plug = Build.Obj("Plug");
        drop.smallBallNum = 3;
        Run(3);
        Assert.Equal(3, drop.transform.childCount);
        // The head car leaving the trigger at the Level speed keeps the plug. At speed 3 the plug
        // and the trigger both switch off.
        Engine.Exit(train.trainBodyHead.collider2D, drop.m_Trigger.collider2D);
        Assert.True(drop.plug.activeSelf);
        SetSpeed(train, 3);
        Engine.Exit(train.trainBodyHead.collider2D, drop.m_Trigger.collider2D);
        Assert.False(drop.plug.activeSelf || drop.m_Trigger.activeSelf);
        // After 3.1 s both are back. Two seconds later a second batch of 3 brings the children to
        // 6.
        Run(3.1f);
        Assert.True(drop.plug.activeSelf && drop.m_Trigger.activeSelf);
        Run(2);
        Assert.Equal(6, drop.transform.childCount);
    }

    [Fact]
    public void RedFlagWavesOnceForThePlayer()
    {
        GameObject flag = WithAnimator("Flag", enabled: false);
        SmallRedFlag red = flag.AddComponent<SmallRedFlag>();
        red.m_Trigger = Build.Trigger("FlagTrigger");
        Run(0.04f);
        // The Player enables the flag's Animator, disables the trigger and plays "cartoon_mouse"
        // as the only sound.
        Enter(Player, red.m_Trigger);
        Assert.True(flag.GetComponent<Animator>().enabled);
        Assert.False(red.m_Trigger.activeSelf);
        Assert.Equal(new[] { "cartoon_mouse" }, Heard);
    }

    [Fact]
    public void SpeedUpRailArrowsTakeTurns()
    {
        SpeedUpRail rail = Build.With<SpeedUpRail>("Rail");
        rail.firstObj = Build.Obj("Arrow1");
        rail.secondObj = Build.Obj("Arrow2");
        Run(0.04f);
        // After setup the first arrow shows and the second is hidden. By 0.54 s they have swapped.
        Assert.True(rail.firstObj.activeSelf && !rail.secondObj.activeSelf);
        Run(0.5f);
        Assert.True(!rail.firstObj.activeSelf && rail.secondObj.activeSelf);
    }

    [Fact]
    public void StackFallsWhenThePlayerTouchesItsFirstBall()
    {
        StackBall stack = Build.With<StackBall>("Stack");
        stack.ball = Enumerable.Range(0, 3).Select(i => Build.Collider<CircleCollider2D>("StackBall", null, 0, i)).ToArray();
        foreach (GameObject ball in stack.ball) ball.AddComponent<Rigidbody2D>().isKinematic = true;
        Run(0.04f);
        // A TrainBox contact leaves the balls as triggers. The Player makes every ball solid and
        // non-kinematic, so the stack falls.
        Enter(Tagged("TrainBox"), stack.ball[0]);
        Assert.True(stack.ball[2].collider2D.isTrigger);
        Enter(Player, stack.ball[0]);
        Assert.All(stack.ball, b => Assert.False(b.collider2D.isTrigger || b.rigidbody2D.isKinematic));
    }

    [Fact]
    public void WaterBridgeSwapsGravityAndItsStandsFollowThePoints()
    {
        WaterBridgeWave wave = Build.With<WaterBridgeWave>("Wave");
        wave._rigidbody_1 = Build.With<Rigidbody2D>("Float1");
        wave._rigidbody_2 = Build.With<Rigidbody2D>("Float2");
        // Point i sits at x i, y 62.3 + i. After setup stand 2's local y is 3, checked to 3
        // decimals.
        wave.point = Enumerable.Range(0, 3).Select(i => Build.Obj("Point", null, i, 62.3f + i).transform).ToArray();
        wave.stand = Enumerable.Range(0, 3).Select(i => Build.Obj("Stand").transform).ToArray();
        Run(0.04f);
        // The two floats start with opposite gravity scales, -5 and 5. Within a second the first
        // float has switched to 5.
        Assert.Equal(-5, wave._rigidbody_1.gravityScale);
        Assert.Equal(5, wave._rigidbody_2.gravityScale);
        Assert.Equal(3, wave.stand[2].localPosition.y, 3);
        Run(1);
        Assert.Equal(5, wave._rigidbody_1.gravityScale);
    }

    [Fact]
    public void TapSpraysEachCarButNotBallsOrBeds()
    {
        TrainMove train = Level();
        GameObject water = Build.Obj("Water");
        water.AddComponent<ParticleSystem>();
        water.AddComponent<Renderer>();
        WaterSpray spray = Build.Trigger("Tap").AddComponent<WaterSpray>();
        spray.waterParticle = water;
        Run(0.04f);
        // The water particle's renderer gets sorting order 50 during setup.
        Assert.Equal(50, water.renderer.sortingOrder);
        // Contacts from a Ball-tagged object and from a car's Bed make no sound. Only a car body
        // starts "water_faucet_loop".
        Enter(Tagged("Ball"), spray.gameObject);
        Enter(train.trainBodyMiddle.transform.FindChild("Bed").gameObject, spray.gameObject);
        Assert.Empty(Heard.Skip(2));
        Enter(train.trainBodyMiddle, spray.gameObject);
        Assert.Equal("water_faucet_loop", Heard.Last());
        Run(0.3f);
        // The jet copy is lined up with the sprayed car's x. It is destroyed within 2 s.
        GameObject jet = Find("Water(Clone)");
        Assert.Equal(train.trainBodyMiddle.transform.position.x, jet.transform.position.x, 3);
        Run(2);
        Assert.True(jet == null);
    }

    [Fact]
    public void YellowDoorMirrorsWhenLeftOneWayAndNotTheOther()
    {
        GameObject door = WithAnimator("Door");
        YellowDoorManage manage = door.AddComponent<YellowDoorManage>();
        manage.openTrigger = Build.Trigger("Open");
        manage.closeTrigger = Build.Trigger("Close");
        manage.backCloseTrigger = Build.Trigger("BackClose");
        Run(0.04f);
        // Opening turns on both close triggers. Leaving by the close trigger clears isOpen, and
        // after 0.7 s the door is mirrored to x scale -1.
        Enter(Player, manage.openTrigger);
        Assert.True(door.GetComponent<Animator>().GetBool("isOpen"));
        Assert.True(manage.closeTrigger.activeSelf && manage.backCloseTrigger.activeSelf);
        Enter(Player, manage.closeTrigger);
        Assert.False(door.GetComponent<Animator>().GetBool("isOpen"));
        Run(0.7f);
        Assert.Equal(-1, door.transform.localScale.x);
        // Going back through backCloseTrigger returns the scale to 1. Each open and each close
        // plays one sound.
        Enter(Tagged("TrainBox"), manage.openTrigger);
        Enter(Player, manage.backCloseTrigger);
        Run(0.7f);
        Assert.Equal(1, door.transform.localScale.x);
        Assert.Equal(new[] { "door_open", "door_close", "door_open", "door_close" }, Heard);
    }

    [Fact]
    public void CounterAlternatesThePlayCountAndPlaysTheMusic()
    {
        Counter first = Build.With<Counter>("Counter");
        first.sceneName = "E_02";
        // The first Counter gets count 1 and plays "game_sohappy_loop" as the only sound. A second
        // Play call on that name returns volume 0.3.
        Run(0.04f);
        Assert.Equal(1, first.count);
        Assert.Equal("game_sohappy_loop", Heard.Single());
        Assert.Equal(0.3f, App.MgrAudio.Play("game_sohappy_loop", true).volume);
        // A second Counter with the same sceneName gets count 0. The PlayerPrefs value under
        // "E_02" has reached 2, so the stored number keeps counting while count alternates.
        Counter second = Build.With<Counter>("Counter");
        second.sceneName = "E_02";
        Run(0.04f);
        Assert.Equal(0, second.count);
        Assert.Equal(2, PlayerPrefs.GetInt("E_02"));
    }
}
