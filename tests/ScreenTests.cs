/*
 * Drives the menu scenes and level screens through the engine double, one behaviour per test, and
 * asserts on objects, scene names and the ordered sounds in Heard. Each class inherits GameTest,
 * whose constructor resets Engine and Store and registers Build before every test body, so nothing
 * carries over between tests. The values passed to Run are seconds of simulated play. An assertion
 * placed between two Run calls pins a change to that time window, so moving a timer in the game
 * shifts these windows.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    /// <summary>
    /// The logo's timings land in windows counted from the stop trigger: the wheel angle is fixed
    /// by 0.7 s, the coin and horn sounds have played by 2.3 s, the state is Move by 3.3 s, and
    /// Title is loaded between 5.1 and 5.6 s.
    /// </summary>
    [Fact]
    public void LogoTrainBrakesAtItsStopThenTitleLoads()
    {
        Load("Logo");
        LogoTrainManage logo = Find<LogoTrainManage>("LogoTrain");
        Assert.Equal(new[] { "train_come" }, Heard);
        // The logo train enters at 6 units per second toward negative x, read from the second
        // wheel's body.
        Assert.Equal(-6, logo.Wheels[1].rigidbody2D.velocity.x);
        Enter(logo.Wheels[0], logo.stopTrigger);
        Assert.Equal("brake-squeel", Heard.Last());
        Assert.Equal("BigBrake Animation", logo.brakeSpark[0].playing);
        // The stop trigger deactivates itself on the first hit.
        Assert.False(logo.stopTrigger.activeSelf);
        Run(0.7f);
        Assert.True(logo.Wheels[0].rigidbody2D.fixedAngle);
        Run(1.6f);
        Assert.Equal(new[] { "train_come", "brake-squeel", "train_get-coin", "cartoon_train-horn" }, Heard);
        Assert.True(logo.catchballAnim.enabled && logo.trainheadAnim.enabled);
        Run(1);
        Assert.Equal(LogoTrainManage.TrainState.Move, logo._trainState);
        Run(1.8f);
        Assert.Equal("Logo", Application.loadedLevelName);
        Run(0.5f);
        Assert.Equal("Title", Application.loadedLevelName);
    }

    /// <summary>
    /// Any key cuts the sequence short: Title is loaded within 0.4 s, not after the 5.6 s of the
    /// full logo.
    /// </summary>
    [Fact]
    public void AnyKeyOnTheLogoLoadsTitleAtOnce()
    {
        Load("Logo");
        Engine.PressKey();
        Run(0.4f);
        Assert.Equal("Title", Application.loadedLevelName);
    }

    [Fact]
    public void TitleShowsTheTitleByLanguagePlaysItsMusicAndStartsOnce()
    {
        // The culture is zh-CN only while the scene loads and is restored in finally, so later
        // tests start from the invariant culture. Because the assertions run after the restore,
        // the title choice must already be made during load.
        CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
        try { Load("Title"); }
        finally { CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture; }
        HomePageManage home = Find<HomePageManage>("HomePage");
        Assert.True(home.chineseTitle.activeSelf);
        Assert.False(home.englishTitle.activeSelf);
        Assert.Equal(4, home.Wheels[0].rigidbody2D.velocity.x);
        // index_1 plays alone for the first 11 s, and index_2_loop follows within 0.1 s more.
        Run(11);
        Assert.Equal(new[] { "index_1" }, Heard);
        Run(0.1f);
        Assert.Equal("index_2_loop", Heard.Last());
        // Notify returns true for the first click and false for the second, so the start button
        // accepts only one press.
        Assert.True(UICamera.Notify(home.button, "OnClick"));
        Assert.False(UICamera.Notify(home.button, "OnClick"));
        Assert.Equal("index_toy_steam_train", Heard.Last());
        Run(0.05f);
        Assert.True(home.button.GetComponent<TweenRotation>().enabled);
        Assert.False(home.button.GetComponent<TweenScale>().enabled);
        // For 15 single frames the rotation tween keeps the button within about ten degrees of
        // zero. eulerAngles reports a small negative tilt as a value near 360, hence the two-sided
        // check.
        for (int frame = 0; frame < 15; frame++, Engine.Step())
        {
            float z = home.button.transform.localRotation.eulerAngles.z;
            Assert.True(z < 10.01f || z > 349.99f, $"{z}");
        }
        // After the spin, Title is still loaded 1.1 s later, and SelectTrain is loaded 0.2 s after
        // that.
        Run(1.1f);
        Assert.Equal("Title", Application.loadedLevelName);
        Run(0.2f);
        Assert.Equal("SelectTrain", Application.loadedLevelName);
    }

    [Fact]
    public void EnglishTitleOutsideChinese()
    {
        Load("Title");
        HomePageManage home = Find<HomePageManage>("HomePage");
        Assert.True(home.englishTitle.activeSelf);
        Assert.False(home.chineseTitle.activeSelf);
    }

    [Fact]
    public void BlueTrainIsChosenWhileTheOthersStayLocked()
    {
        Load("SelectTrain");
        SelectTrain select = Find<SelectTrain>("SelectTrain");
        // Each load plays exactly one of three loops; four more loads must produce more than one
        // distinct sound, which checks that the pick varies without fixing its value.
        Assert.Matches("^sohappy_loop[123]$", Heard.Single());
        for (int i = 0; i < 4; i++) Load("SelectTrain");
        Assert.True(Heard.Distinct().Count() > 1);
        select = Find<SelectTrain>("SelectTrain");
        // Locked trains are dimmed to half red while the free blue train stays at full colour, and
        // every lock marker shows.
        Assert.Equal(0.5f, select.redTrain.GetComponent<SpriteRenderer>().color.r);
        Assert.Equal(1, select.blueTrain.GetComponent<SpriteRenderer>().color.r);
        Assert.All(select.m_Lock, l => Assert.True(l.activeSelf));
        // Clicking a locked train stores no name, and the screen stays on even after 2.5 s.
        Click(select.redTrain);
        Run(2.5f);
        Assert.Equal("", PlayerPrefs.GetString("TrainName"));
        Assert.Equal("SelectTrain", Application.loadedLevelName);
        Click(select.blueTrain);
        Assert.Equal("BlueTrain", PlayerPrefs.GetString("TrainName"));
        // Choosing blue plays the first particle effect and disables the red train's collider;
        // SelectMap loads within the next 2.4 s.
        Assert.True(select._particle[0].isPlaying);
        Assert.False(select.redTrain.collider2D.enabled);
        Run(2.4f);
        Assert.Equal("SelectMap", Application.loadedLevelName);
    }

    /// <summary>
    /// Store.RecordPurchase unlocks the open screen at once, with no reload: every lock hides and
    /// the red train returns to full colour.
    /// </summary>
    [Fact]
    public void PaidTrainsOpenOnceBought()
    {
        Load("SelectTrain");
        SelectTrain select = Find<SelectTrain>("SelectTrain");
        Click(select.redTrain);
        Store.RecordPurchase();
        Assert.All(select.m_Lock, l => Assert.False(l.activeSelf));
        Assert.Equal(1, select.redTrain.GetComponent<SpriteRenderer>().color.r);
        Click(select.redTrain);
        Assert.Equal("RedTrain", PlayerPrefs.GetString("TrainName"));
        Assert.True(select._particle[1].isPlaying);
    }

    [Fact]
    public void MapOneLoadsItsLevelWhileTheLockedMapsRefuse()
    {
        PlayerPrefs.SetString("TrainName", "BlueTrain");
        Load("SelectMap");
        SelectMap select = Find<SelectMap>("SelectMap");
        // With a train already stored, SelectMap plays sohappy_loop4 alone; the locked maps show a
        // lock or a sprite dimmed to half green.
        Assert.Equal("sohappy_loop4", Heard.Single());
        Assert.True(select.mapThree.maplock.activeSelf);
        Assert.Equal(0.5f, select.mapFour.monster_2.GetComponent<SpriteRenderer>().color.g);
        // The animation messages are sent for map two first and then map one; only map one ends up
        // clickable, while map two's collider and food animator stay off.
        select.SendMessage("MapTwoAnimation");
        select.SendMessage("MapOneAnimation");
        Assert.False(select.mapTwo.map.collider2D.enabled);
        Assert.False(select.mapTwo.food.GetComponent<Animator>().enabled);
        Assert.True(select.mapOne.map.collider2D.enabled);
        // A click plays the touch sound and disables the map's collider at once. The map then
        // scales above 1 within 0.1 s, and E_01 is loaded by 1.4 s.
        Click(select.mapOne.map);
        Assert.Equal("click_touch_cartoon", Heard.Last());
        Assert.False(select.mapOne.map.collider2D.enabled);
        Run(0.1f);
        Assert.True(select.mapOne.map.transform.localScale.x > 1);
        Run(1.3f);
        Assert.Equal("E_01", Application.loadedLevelName);
    }

    [Fact]
    public void BoughtMapsAreWhiteAndTheirAnimationsOpenThem()
    {
        // The purchase is recorded before the load, so every map starts unlocked at full colour,
        // and MapThreeAnimation turns on both the collider and the candy animator.
        Store.RecordPurchase();
        Load("SelectMap");
        SelectMap select = Find<SelectMap>("SelectMap");
        Assert.False(select.mapFour.maplock.activeSelf);
        Assert.Equal(1, select.mapTwo.food.GetComponent<SpriteRenderer>().color.b);
        select.SendMessage("MapThreeAnimation");
        Assert.True(select.mapThree.map.collider2D.enabled);
        Assert.True(select.mapThree.candy_1.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void FourTrainsStopAtTheirTriggersAndTheChosenOneLeaves()
    {
        // Builds a bare SelectManage with four one-piece trains. Each train's head, middle and
        // rear are the same object, and each has one wheel and a single smoke system used for both
        // smoke fields. Stop, click and change-scene triggers are added alongside.
        SelectManage select = Build.With<SelectManage>("SelectManage");
        select._trainMove = Enumerable.Range(0, 4).Select(i =>
        {
            SelectTrainMove move = Build.Body("Train" + i, null, 0, "Player").AddComponent<SelectTrainMove>();
            move.trainBodyHead = move.trainBodyMiddle = move.trainBodyRear = move.gameObject;
            move.COMofHead = move.COMofMiddle = move.COMofRear = move.gameObject;
            move.Wheels = new[] { Build.Body("Wheel", move.transform, 0, "Wheel") };
            move.MinorWheels = new GameObject[0];
            move._smoke = move._backSmoke = Build.With<ParticleSystem>("Smoke", move.transform);
            return move;
        }).ToArray();
        select.stopTrigger = Enumerable.Range(0, 4).Select(i => Build.Trigger("Stop" + i)).ToArray();
        select.clickTrigger = Enumerable.Range(0, 4).Select(i => Build.Trigger("Click" + i)).ToArray();
        select.changeSceneTrigger = Build.Trigger("Change");
        Run(0.1f);
        // After 0.1 s train 2's wheel is driven at 3.5 units per second.
        Assert.Equal(3.5f, select._trainMove[2].Wheels[0].rigidbody2D.velocity.x);
        Enter(select._trainMove[2].gameObject, select.stopTrigger[2]);
        Run(0.04f);
        // Within 0.04 s of reaching its stop trigger, the train's wheel angle is fixed and its
        // back smoke plays.
        Assert.True(select._trainMove[2].Wheels[0].rigidbody2D.fixedAngle);
        Assert.True(select._trainMove[2]._backSmoke.isPlaying);
        Click(select.clickTrigger[2]);
        // Skip(1) leaves out the first sound, which this test does not pin. The click sound must
        // come next, followed by the locomotive sound.
        Assert.Equal(new[] { "cartoon-click-button", "train-locomotive" }, Heard.Skip(1));
        // Choosing train 2 disables the click triggers, checked here on trigger 0, and disables
        // its own stop trigger.
        Assert.False(select.clickTrigger[0].collider2D.enabled);
        Assert.False(select.stopTrigger[2].collider2D.enabled);
        // The wheel is zeroed by hand; the leaving drive puts it back at 5 within 0.04 s.
        select._trainMove[2].Wheels[0].rigidbody2D.velocity = Vector2.zero;
        Run(0.04f);
        Assert.Equal(5, select._trainMove[2].Wheels[0].rigidbody2D.velocity.x);
        Enter(select._trainMove[2].gameObject, select.changeSceneTrigger);
        // The change-scene trigger loads E_03 within 0.4 s.
        Run(0.4f);
        Assert.Equal("E_03", Application.loadedLevelName);
    }

    [Fact]
    public void LevelMakesTheChosenTrainFollowsItAndFadesIn()
    {
        // Going from the map screen into E_01 fades the scene in: the cover is 1 just after the
        // load and 0 within 0.4 s. The spawned train is the clone of the stored train, placed at y
        // 2, and the camera follows its middle body.
        PlayerPrefs.SetString("TrainName", "GreenTrain");
        Load("SelectMap");
        Click(Find("Map1"));
        Run(1.32f);
        Assert.Equal("E_01", Application.loadedLevelName);
        Assert.Equal(1, App.Get<FadeScene>().cover);
        Run(0.4f);
        Assert.Equal(0, App.Get<FadeScene>().cover);
        GameObject train = SceneManage._instance.m_Train;
        Assert.Equal("GreenTrain(Clone)", train.name);
        Assert.Equal(2, train.transform.position.y);
        Assert.Same(train.GetComponent<TrainMove>().trainBodyMiddle.transform, Find<FollowTarget>("MainCamera").target);
    }

    [Fact]
    public void LockedLevelHoldsTheTrainUntilBought()
    {
        // Level has already run about 0.14 s. With free false, the train still drives at 2.8 s
        // more, and by 3.0 s control is NobodyControl with stopMove set. A purchase hands control
        // back to the player at once.
        TrainMove train = Level(free: false);
        Run(2.8f);
        Assert.False(train.stopMove);
        Run(0.2f);
        Assert.Equal(TrainMove.TrainControl.NobodyControl, train._trainControl);
        Assert.True(train.stopMove);
        Store.RecordPurchase();
        Assert.Equal(TrainMove.TrainControl.PlayerControl, train._trainControl);
        Assert.False(train.stopMove);
    }

    [Fact]
    public void FreeLevelLeavesTheTrainDriving()
    {
        // 3.2 s in, past the point where a locked level stops, control is still the player's.
        TrainMove train = Level(free: true);
        Run(3.2f);
        Assert.Equal(TrainMove.TrainControl.PlayerControl, train._trainControl);
        Assert.False(train.stopMove);
    }

    [Fact]
    public void GroundPreviewsGreyWhileLockedAndWhiteOnceUnlocked()
    {
        // Builds a locked ground with a hidden lock, two sprites, a path terrain and smoke, and
        // hands it to MS_Select.
        GroundColor ground = Build.With<GroundColor>("Ground");
        ground.lockObject = Build.Sprite("Lock", ground.transform);
        ground.lockObject.SetActive(false);
        SpriteRenderer grass = Build.Sprite("Grass", ground.transform).GetComponent<SpriteRenderer>();
        SpriteRenderer white = Build.Sprite("White", ground.transform).GetComponent<SpriteRenderer>();
        Ferr2DT_PathTerrain terrain = Build.With<Ferr2DT_PathTerrain>("Path", ground.transform);
        ParticleSystem particle = Build.With<ParticleSystem>("Smoke", ground.transform);
        MS_Select scene = Build.With<MS_Select>("MgrScene");
        scene.m_GroundColor = new[] { ground };
        // After one frame the lock shows, and the grass, the terrain's vertex colour and the
        // particle start colour are at 0.5. The sprite named White keeps white. Unlock restores
        // full colour everywhere.
        Run(0.04f);
        Assert.True(ground.lockObject.activeSelf);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), grass.color);
        Assert.Equal(Color.white, white.color);
        Assert.Equal(0.5f, terrain.vertexColor.r);
        Assert.Equal(0.5f, particle.startColor.g);
        scene.Unlock();
        Assert.False(ground.lockObject.activeSelf);
        Assert.Equal(Color.white, grass.color);
        Assert.Equal(1, terrain.vertexColor.r);
        Assert.Equal(1, particle.startColor.g);
    }

    [Fact]
    public void BackLoadsTitleThroughTheFade()
    {
        // Back fades out before loading: after 0.2 s no level name is set yet, Title loads within
        // the next 0.2 s, and the cover clears 0.4 s after that.
        Build.With<Scene>("Back").ToBack();
        Run(0.2f);
        Assert.Equal("", Application.loadedLevelName);
        Run(0.2f);
        Assert.Equal("Title", Application.loadedLevelName);
        Run(0.4f);
        Assert.Equal(0, App.Get<FadeScene>().cover);
    }

    [Fact]
    public void TerminalTakesTheTrainCheersAndGoesBackToTitle()
    {
        // The three terminal triggers act in order. Left hands control to PCControl at speed 5;
        // middle plays train_arrival, and cheers follows within 2 s; right stops the train under
        // NobodyControl, and Title loads within 3.4 s.
        TrainMove train = Level();
        Enter(train.trainBodyHead, Find("TerminalLeft"));
        Run(0.04f);
        Assert.Equal(TrainMove.TrainControl.PCControl, train._trainControl);
        Assert.Equal(5, train.Wheels[0].rigidbody2D.velocity.x);
        Enter(train.trainBodyHead, Find("TerminalMiddle"));
        Assert.Equal("train_arrival", Heard.Last());
        Run(2);
        Assert.Equal("cheers", Heard.Last());
        Enter(train.trainBodyHead, Find("TerminalRight"));
        Assert.Equal(TrainMove.TrainControl.NobodyControl, train._trainControl);
        Assert.True(train.stopMove);
        Run(3.4f);
        Assert.Equal("Title", Application.loadedLevelName);
    }
}
