/*
 * Checks how the level train drives, using a landed BlueTrain held in the field train. Speed reads
 * the head body's x velocity, and SetSpeed writes one x velocity into all three bodies. FingerUp
 * sends OnFingerUp with the terrain, set to a chosen layer, as the touched object. The tests hold,
 * release and brake through LongPress and FingerUp, then place soil, speed-zone, puddle and
 * origin-station triggers and read the caps and control state.
 */
using UnityEngine;
using Xunit;

public class TrainTests : GameTest
{
    TrainMove train;

    TrainMove Landed() => train = Level();

    float Speed => train.trainBodyHead.rigidbody2D.velocity.x;
    void SetSpeed(float x)
    {
        foreach (GameObject body in new[] { train.trainBodyHead, train.trainBodyMiddle, train.trainBodyRear }) body.rigidbody2D.velocity = new Vector2(x, 0);
    }
    void FingerUp(int layer = 0)
    {
        UICamera.currentObject = Find("Terrain");
        UICamera.currentObject.layer = layer;
        train.SendMessage("OnFingerUp", new FingerEvent());
    }

    [Fact]
    public void HoldingRightDrivesUpToTheCapWithSoundAndSmokeFollowingSpeed()
    {
        Landed();
        // A press at mid-screen drives forward. After 2 s the head is at the cap of 10, with up to
        // 10.4 allowed; the loop is at pitch 1 and volume 0.4, and the smoke at emission 10 and
        // start speed 7.
        LongPress(train, Screen.width * 0.5f);
        Run(2);
        Assert.InRange(Speed, 10, 10.4f);
        AudioSource loop = App.MgrAudio.Play("train_loop", true, 0);
        Assert.Equal(1, loop.pitch, 3);
        Assert.Equal(0.4f, loop.volume);
        Assert.Equal(10, train._smoke.emissionRate);
        Assert.Equal(7, train._smoke.startSpeed);
        FingerUp();
        // Within one frame of the release the drive acceleration is 0.
        Run(Engine.FrameTime);
        Assert.Equal(0, train.driveAcceleration);
        // At speed 3 the loop falls to pitch 0.7 and volume 0.21, and smoke emission falls to 3.5;
        // at speed 10 these were 1, 0.4 and 10.
        SetSpeed(3);
        Run(0.04f);
        Assert.Equal(0.7f, loop.pitch);
        Assert.Equal(0.21f, loop.volume, 3);
        Assert.Equal(3.5f, train._smoke.emissionRate);
    }

    [Fact]
    public void LeftBrakesWhenMovingAndReversesWhenSlowUnlessBackingIsOff()
    {
        Landed();
        SetSpeed(6);
        Run(0.04f);
        // A press at x 100 while moving at 6 brakes. It sets stopMove, fixes the wheel angle,
        // starts the back smoke, plays the small spark on the third spark, and ends the sounds
        // with the squeal and then the air brake.
        LongPress(train, 100);
        Run(0.04f);
        Assert.True(train.stopMove);
        Assert.True(train.Wheels[0].rigidbody2D.fixedAngle);
        Assert.True(train._backSmoke.isPlaying);
        Assert.Equal("SmallBrake Animation", train.brakeSpark[2].playing);
        Assert.Equal(new[] { "brake-squeel", "brakes-air" }, new[] { Heard[^2], Heard[^1] });
        // A finger up while the touched object is on layer 5 leaves the brake on; on layer 0 it
        // lets go.
        FingerUp(layer: 5);
        Assert.True(train.stopMove);
        FingerUp();
        Assert.False(train.stopMove);
        Run(0.04f);
        SetSpeed(0);
        Run(0.04f);
        // From rest, the same press backs the train only while canBack is true: speed stays 0 with
        // it off, and turns negative within 0.1 s of turning it on.
        train.canBack = false;
        LongPress(train, 100);
        Run(0.1f);
        Assert.Equal(0, Speed);
        train.canBack = true;
        Run(0.1f);
        Assert.True(Speed < 0);
    }

    [Fact]
    public void OffTheGroundTheTrainCannotBeControlledUntilItLands()
    {
        Landed();
        // The second wheel leaving the terrain makes the train uncontrollable until that wheel
        // enters the terrain again.
        Engine.Exit(train.Wheels[1].collider2D, Find("Terrain").collider2D);
        Run(0.04f);
        Assert.Equal(TrainMove.TrainControl.CannotControl, train._trainControl);
        Enter(train.Wheels[1], Find("Terrain"));
        Run(0.04f);
        Assert.Equal(TrainMove.TrainControl.PlayerControl, train._trainControl);
    }

    [Fact]
    public void SoilUnderTheWheelCapsTheSpeedAndDragsAFastTrain()
    {
        Landed();
        SetSpeed(9);
        Run(0.04f);
        // Within one frame of soil touching the second wheel at speed 9, the front cap is 4 and
        // the speed has gone below zero.
        Enter(train.Wheels[1], Build.Trigger("Mud", tag: "Soil"));
        Run(Engine.FrameTime);
        Assert.Equal(4, train.frontMaxSpeed);
        Assert.True(Speed < 0);
    }

    [Fact]
    public void CameraFollowsTheTargetWithinTheBorders()
    {
        FollowTarget cam = Build.With<FollowTarget>("Camera");
        // Target (5, 2) plus deviation (1, 1) puts the camera at (6, 3).
        cam.target = Build.Obj("Target", null, 5, 2).transform;
        cam.deviation = new Vector2(1, 1);
        cam.horizontalBorderForScene = new Vector2(0, 50);
        cam.verticalBorderForScene = new Vector2(10, -10);
        Run(0.04f);
        Assert.Equal(new Vector3(6, 3, 0), cam.transform.position);
        // The target at (100, -30) is clamped to x 50 and y -10; the vertical border lists the top
        // value 10 first and the bottom value -10 second.
        cam.target.position = new Vector3(100, -30, 0);
        Run(Engine.FrameTime);
        Assert.Equal(new Vector3(50, -10, 0), cam.transform.position);
        // With following off, the borders still apply: a camera moved to (-5, 20) is pulled back
        // to (0, 10).
        cam.isFollow = false;
        cam.transform.position = new Vector3(-5, 20, 0);
        Run(Engine.FrameTime);
        Assert.Equal(new Vector3(0, 10, 0), cam.transform.position);
    }

    [Fact]
    public void SpeedPlacesSetTheCapsAndHoldBacking()
    {
        Landed();
        TrainSpeedManage zone = Build.Trigger("Zone").AddComponent<TrainSpeedManage>();
        // Only the head entering the zone lowers the front cap, from 10 to 6; the middle body
        // entering changes nothing.
        Enter(train.trainBodyMiddle, zone.gameObject);
        Assert.Equal(10, train.frontMaxSpeed);
        Enter(train.trainBodyHead, zone.gameObject);
        Assert.Equal(6, train.frontMaxSpeed);

        TrainInPuddleSpeed puddle = Build.Trigger("Sensor").AddComponent<TrainInPuddleSpeed>();
        SetSpeed(8);
        GameObject mud = Build.Trigger("Puddle", tag: "Soil");
        // The puddle sensor touching soil at speed 8 sets the back cap to 4. Within 1 s the speed
        // falls to between 3.7 and 4 and stays there.
        Enter(puddle.gameObject, mud);
        Assert.Equal(4, train.backMaxSpeed);
        Run(1);
        Assert.InRange(Speed, 3.7f, 4);
        Run(0.2f);
        Assert.InRange(Speed, 3.7f, 4);
        // Leaving the puddle gives a front cap of 6 and a back cap of 5.
        Engine.Exit(puddle.collider2D, mud.collider2D);
        Assert.Equal((6, 5), (train.frontMaxSpeed, train.backMaxSpeed));

        OriginStation origin = Build.Trigger("Origin").AddComponent<OriginStation>();
        // The rear in the origin station turns off backing and sets stopMove; leaving the station
        // turns backing back on.
        Enter(train.trainBodyRear, origin.gameObject);
        Assert.False(train.canBack);
        Assert.True(train.stopMove);
        Engine.Exit(train.trainBodyRear.collider2D, origin.collider2D);
        Assert.True(train.canBack);
    }
}
