// Each test plays a level through the example's scene as the host does.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share the static state of Scene and of the engine, hence the assembly-wide switch-off
/// of parallel runs; each test begins with Scene.Build, which resets that state.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Throws KeyNotFoundException for a name that the current level's Build did not make.
    /// </summary>
    static GameObject O(string name) => Scene.objects[name];
    static string TimeText => O("TimeText").GetComponent<TextMesh>().text;
    static string MissionText => O("MissionText").GetComponent<Text>().text;

    /// <summary>
    /// Handover, as checked here, means: controls and drive buttons shown, briefing hidden, Trolley
    /// turning and unfrozen, and the Crane turning only where craneTurns says.
    /// </summary>
    static void AssertHandedOver(bool craneTurns)
    {
        Assert.True(O("Controls").activeSelf && O("DriveButtons").activeSelf);
        Assert.False(O("MissionStatement").activeSelf);
        Assert.True(O("Trolley").GetComponent<Rotation>().enabled);
        Assert.Equal(craneTurns, O("Crane").GetComponent<Rotation>().enabled);
        Assert.False(O("Trolley").GetComponent<Rigidbody>().isKinematic);
    }

    [Theory]
    [InlineData(1, "  Our rescue team", "320/320", false)]
    [InlineData(3, "Our mission in th", "300/300", true)]
    public void BriefingTypesWhilePausedThenHandsOverTwoSecondsAfterTheLastCharacter(int level, string opening, string limit, bool craneTurns)
    {
        Scene.Build(level);
        // One second after loading, 9 or 10 characters of the briefing are shown while the
        // controls and both vehicles' Rotation components stay off.
        Scene.Run(1);
        Assert.InRange(MissionText.Length, 9, 10);
        Assert.StartsWith(MissionText, opening);
        Assert.False(O("Controls").activeSelf);
        Assert.False(O("Trolley").GetComponent<Rotation>().enabled || O("Crane").GetComponent<Rotation>().enabled);
        int typed;
        // Stops after the first 0.2-second window without a new character, so the last one came
        // 0.2 to 0.4 seconds before; the checks below then fall 1.7 to 1.9 and 2.2 to 2.4 seconds
        // after it.
        do { typed = MissionText.Length; Scene.Run(0.2f); } while (MissionText.Length > typed);
        Scene.Run(1.5f);
        Assert.False(O("Controls").activeSelf);
        // The timer still shows its full limit until handover and has moved one second after it.
        Assert.Equal(limit, TimeText);
        Scene.Run(0.5f);
        AssertHandedOver(craneTurns);
        Scene.Run(1);
        Assert.NotEqual(limit, TimeText);
    }

    [Fact]
    public void PlaySkipsTheBriefing()
    {
        Scene.Build(1);
        Scene.Run(1);
        Scene.Press("TimeController.Play");
        AssertHandedOver(false);
        Scene.Run(1.5f);
        Assert.Equal("318/320", TimeText);
    }

    [Fact]
    public void SecondMessageTypesAndHandsOverFiveSecondsAfter()
    {
        // In level 7 the mission text stays empty until StartMissionMessage is pressed.
        Scene.Build(7);
        Scene.Run(1);
        Assert.Equal("", MissionText);
        Scene.Press("TimeController.StartMissionMessage");
        // The message is complete 4.3 seconds after the press, and handover comes between 9.0 and
        // 9.4 seconds after it.
        Scene.Run(4.3f);
        Assert.Equal("Criminal is Breaking Out his Gang Members", MissionText);
        Scene.Run(4.7f);
        Assert.False(O("Controls").activeSelf);
        Scene.Run(0.4f);
        AssertHandedOver(false);
    }

    [Fact]
    public void TimerCountsDownAndTimesUpOnce()
    {
        Scene.Build(4);
        Assert.Equal("250/250", TimeText);
        Scene.Press("TimeController.Play");
        // At 249.5 seconds after Play the timer reads 0 with no dialog; a second later times-up
        // shows and the controls hide.
        Scene.Run(249.5f);
        Assert.Equal("0/250", TimeText);
        Assert.False(O("TimesUpDialog").activeSelf);
        Scene.Run(1);
        Assert.True(O("TimesUpDialog").activeSelf);
        Assert.False(O("Controls").activeSelf);
        // Play brings the controls back, but the timer stays at 0/250.
        Scene.Press("TimeController.Play");
        Scene.Run(1);
        Assert.True(O("Controls").activeSelf);
        Assert.Equal("0/250", TimeText);
    }

    [Fact]
    public void PauseButtonClickPausesAndResumeGoesOn()
    {
        Scene.Build(1);
        Scene.Press("TimeController.Play");
        Scene.Run(1);
        // A click at screen point (9, 4) casts from (9, 14, -20), passing beside PauseButton's
        // box, which spans x 7.5 to 8.5, so nothing pauses.
        Host.Click(new Vector3(9, 4, 0));
        Host.Frame(Scene.frame);
        Assert.False(O("PauseDialog").activeSelf);
        Scene.Click("PauseButton");
        Assert.True(O("PauseDialog").activeSelf);
        Assert.False(O("Controls").activeSelf);
        // Pausing sets timeScale to 0, so two seconds of frames leave the timer unchanged.
        Assert.Equal(0, Time.timeScale);
        var paused = TimeText;
        Scene.Run(2);
        Assert.Equal(paused, TimeText);
        // Resuming takes three calls: the resume handler, hiding the dialog, and Play.
        Scene.Press("UIController.OnResumeClick");
        Scene.Press("GameDialogs.Dia_Paused", "false");
        Scene.Press("TimeController.Play");
        Scene.Run(1);
        Assert.False(O("PauseDialog").activeSelf);
        Assert.True(O("Controls").activeSelf);
        Assert.NotEqual(paused, TimeText);
    }

    [Fact]
    public void DrivingMovesAndTurnsTheVehicleInControlAndTheFrozenOneStays()
    {
        Scene.Build(3);
        Scene.Press("TimeController.Play");
        // Level 3 puts the Crane in control: at speed 10, one second forward gives z 10 and half a
        // second back returns it to z 5, while the kinematic Trolley stays at z 0.
        Scene.Press("UIController.OnRaceButtonDown");
        Scene.Run(1);
        Scene.Press("UIController.OnRaceButtonUp");
        Assert.Equal(10, O("Crane").transform.position.z, 0.5);
        Assert.Equal(0, O("Trolley").transform.position.z);
        Scene.Press("UIController.OnBreakButtonDown");
        Scene.Run(0.5f);
        Scene.Press("UIController.OnBreakButtonUp");
        Assert.Equal(5, O("Crane").transform.position.z, 0.5);
        // Turning right for one second at 60 degrees a second gives 60; half a second of left then
        // takes 30 off, leaving 30.
        Scene.Press("UIController.OnRightButtonDown");
        Scene.Run(1);
        Scene.Press("UIController.OnRightButtonUp");
        Scene.Press("UIController.OnLeftButtonDown");
        Scene.Run(0.5f);
        Assert.Equal(30, O("Crane").transform.rotation.yaw, 1);
        Assert.Equal(0, O("Trolley").transform.position.z);
    }

    [Fact]
    public void EachLevelLaysOutItsScene()
    {
        Scene.Build(4);
        Assert.Equal(O("BearSpot").transform.position, O("Bear").transform.position);
        Assert.Equal(O("ZebraSpot").transform.position, O("Zebra").transform.position);
        Assert.True(O("Parking1").activeSelf && O("Bar3").activeSelf && O("Bar4").activeSelf);
        Assert.False(O("Bar1").activeSelf || O("Wall1").activeSelf || O("Parking3").activeSelf);

        Scene.Build(5);
        Assert.True(O("Wall1").activeSelf && O("Wall2").activeSelf && O("Wall3").activeSelf && O("Wall4").activeSelf);
        Assert.True(O("Parking1").activeSelf);
        Assert.False(O("Bar3").activeSelf || O("Parking3").activeSelf);

        Scene.Build(6);
        var trolley = O("Trolley");
        Assert.False(trolley.GetComponent<CarController>().enabled || trolley.GetComponent<Rotation>().enabled);
        Assert.True(trolley.GetComponent<Rigidbody>().isKinematic);
        Assert.False(O("Arrow").activeSelf);
        Assert.True(O("Crane").GetComponent<CarController>().enabled);
        Assert.False(O("Crane").GetComponent<Rigidbody>().isKinematic);
        Assert.True(O("Parking3").activeSelf && O("Bar3").activeSelf && O("Bar4").activeSelf);
        Assert.Equal(O("TargetMain").transform.position, O("TargetCrane").transform.position);
    }

    [Fact]
    public void LoadingToTheScoopCountPassesControlAndCameraOn()
    {
        Scene.Build(2);
        Scene.Run(1);
        // The camera's offset from the Crane is taken now and must later hold against the Trolley,
        // as VehicleController.ChangeTarget keeps it when the camera moves on.
        var cameraOffset = O("MainCamera").transform.position - O("Crane").transform.position;
        Scene.Click("Joystick");
        Scene.Run(1);
        Scene.Click("Joystick");
        Scene.Run(2.5f);
        Assert.True(O("SandParticles").activeSelf);
        Assert.True(O("FillAgain").activeSelf);
        Assert.False(O("DumperArrow").activeSelf);
        Scene.Click("Joystick");
        Scene.Run(3.5f);
        Assert.True(O("DumperArrow").activeSelf);
        Assert.False(O("Joystick").activeSelf);
        Assert.True(O("SandInDumper").activeSelf);
        Assert.False(O("SandParticles").activeSelf);
        Assert.Equal(1.5f, O("SandInDumper").transform.localScale.y);
        Assert.Equal(cameraOffset, O("MainCamera").transform.position - O("Trolley").transform.position);
        Assert.True(O("Trolley").GetComponent<Rotation>().enabled);
        Assert.False(O("Crane").GetComponent<CarController>().enabled);
    }

    [Fact]
    public void FinalParkingSnapsTheVehicleAndShowsSuccessThreeSecondsLater()
    {
        Scene.Build(1);
        Scene.Press("TimeController.Play");
        Scene.Press("UIController.OnRaceButtonDown");
        // At 10 units a second from z 0, the Trolley enters the z 47 to 53 span of final_parking
        // within 5 seconds; the asserts expect it placed at ParkingSpot's x and z, one unit up,
        // with that spot's 90-degree heading.
        Scene.Run(5);
        Assert.Equal(new Vector3(0, 1, 50), O("Trolley").transform.position);
        Assert.Equal(90, O("Trolley").transform.rotation.yaw);
        Assert.False(O("FinalArrow").activeSelf || O("FinalParkingMarker").activeSelf);
        // Success shows between 7.5 and 8.0 seconds after the drive began.
        Scene.Run(2.5f);
        Assert.False(O("SuccessDialog").activeSelf);
        Scene.Run(0.5f);
        Assert.True(O("SuccessDialog").activeSelf);
        Assert.False(O("Controls").activeSelf);
        Assert.Equal(0, Time.timeScale);
    }
}
