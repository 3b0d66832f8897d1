// Does Unity's part: builds a level's scene in code, with every object, tag and field that the
// scripts read, loads it with a first frame and plays it on, passing clicks and button presses on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build must run first: every other member looks objects up by names that only Build adds to
/// objects.
/// </summary>
public static class Scene
{
    /// <summary>
    /// This is 0.02 seconds; Run(1) plays Math.Round(1 / 0.02) = 50 frames and Run(0.2f) plays 10.
    /// </summary>
    public const float frame = 1f / 50;
    public static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    static GameObject Make(string name, string parent = null, float x = 0, float y = 0, float z = 0, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        // Parenting before positioning keeps x, y and z in world space: PauseButton's (8, 14, -15)
        // under MainCamera at (0, 10, -20) is stored as local (8, 4, 5).
        if (parent != null) o.transform.parent = objects[parent].transform;
        o.transform.position = new Vector3(x, y, z);
        o.SetActive(active);
        return objects[name] = o;
    }

    /// <summary>
    /// ToArray creates the objects at once; where the result is dropped, as for Parkings and
    /// SteelBars, a lazy Select alone would create none.
    /// </summary>
    static GameObject[] Hidden(string parent, params string[] names) => names.Select(n => Make(n, parent, active: false)).ToArray();

    /// <summary>A frozen vehicle that the on-screen buttons drive and turn.</summary>
    static GameObject Vehicle(string name, float x, string tag, UIController ui)
    {
        var vehicle = Make(name, x: x, y: 1, tag: tag);
        // Starts kinematic, so the frame loop leaves it where it is, whatever velocity
        // CarController sets, until isKinematic is cleared.
        vehicle.AddComponent<Rigidbody>().isKinematic = true;
        vehicle.AddComponent<CarController>().uiController = ui;
        vehicle.AddComponent<Rotation>().uiController = ui;
        return vehicle;
    }

    public static void Build(int level)
    {
        // Reset comes first because it clears PlayerPrefs, so LevelNo is written after it; it also
        // drops the previous level's objects from frames and raycasts.
        Host.Reset();
        objects.Clear();
        PlayerPrefs.SetInt("LevelNo", level);
        Application.loadedLevel = level;

        var camera = Make("MainCamera", y: 10, z: -20, tag: "MainCamera");
        var cam = camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        var pauseButton = Make("PauseButton", "MainCamera", 8, 14, -15);
        pauseButton.AddComponent<Collider>();
        var joystick = Make("Joystick", "MainCamera", -8, 6, -15);
        joystick.AddComponent<Collider>();
        joystick.AddComponent<SpriteRenderer>();
        var ui = Make("Canvas").AddComponent<UIController>();
        var controls = Make("Controls");
        Make("DriveButtons", "Controls", active: false);
        var dialogs = camera.AddComponent<GameDialogs>();
        var found = Hidden(null, "PauseDialog", "TimesUpDialog", "SuccessDialog");
        (dialogs.pausedDialog, dialogs.timesUpDialog, dialogs.successDialog) = (found[0], found[1], found[2]);

        var time = camera.AddComponent<TimeController>();
        time.timeTM = Make("TimeText").AddComponent<TextMesh>();
        time.misssion_Statement = Make("MissionStatement");
        time.missionText = Make("MissionText", "MissionStatement").AddComponent<Text>();
        (time.buttonPaused, time.Controls, time.cam) = (pauseButton, controls, cam);

        var trolley = Vehicle("Trolley", 0, "excavator2", ui);
        var arrows = trolley.AddComponent<Detection2>();
        (arrows.Arrow, arrows.final_arrow) = (Make("Arrow"), Make("FinalArrow"));
        var parking = trolley.AddComponent<detection3>();
        (parking.parking, parking.parkingRef, parking.controls) = (Make("FinalParkingMarker", z: 50), Make("ParkingSpot", z: 50), controls);
        parking.parkingRef.transform.Rotate(0, 90, 0);
        Make("final_parking", z: 50).AddComponent<Collider>();
        // A 6 by 1 by 6 box at (0, 0, 50): x runs from -3 to 3 and z from 47 to 53.
        objects["final_parking"].transform.localScale = new Vector3(6, 1, 6);

        var crane = Vehicle("Crane", 10, "crane", ui);
        crane.GetComponent<CarController>().enabled = false;
        crane.AddComponent<CraneButton>().WallShow = Hidden(null, "Wall1", "Wall2", "Wall3", "Wall4");
        crane.AddComponent<Animation>()["Take 001"].length = 3;
        var loader = crane.AddComponent<excavatormovement>();
        (loader.hcamera, loader.joystick, loader.joyForward, loader.joyReverse) = (cam, joystick, new Sprite(), new Sprite());
        (loader.excavatorbody, loader.excavatorinsand, loader.sandpar) = (Make("Boom", "Crane"), Make("SandInBucket", "Crane", active: false), Make("SandParticles", "Crane", active: false));
        (loader.sandindumper, loader.dumperArrow, loader.fillAgainTextMesh) = (Make("SandInDumper", "Trolley", active: false), Make("DumperArrow", active: false), Make("FillAgain", active: false));
        // Crane is index 0, where VehicleController's count starts, so ChangeCar hands driving
        // first to the Trolley, then back.
        camera.AddComponent<VehicleController>().vehicles = new[] { crane, trolley };

        var layout = Make("GameManager").AddComponent<gamePlayManager>();
        (layout.truck, layout.crain, layout.parkings) = (trolley, crane, Make("Parkings", tag: "parkings"));
        Hidden("Parkings", "Parking1", "Parking2", "Parking3");
        Make("SteelBars", tag: "steelbar");
        Hidden("SteelBars", "Bar1", "Bar2", "Bar3", "Bar4");
        (layout.bear, layout.zebra) = (Make("Bear", x: -5), Make("Zebra", x: -7));
        (layout.bear_loc, layout.zebra_loc) = (Make("BearSpot", x: 20, z: 40).transform, Make("ZebraSpot", x: 22, z: 40).transform);
        Make("TargetCrane", x: 30, z: 30, tag: "target").AddComponent<TargetpodCrane>().mainSpot = Make("TargetMain", x: 15, z: 45).transform;
        // The loading frame runs Start, then Update, for each enabled behaviour on an active
        // object; the hidden ones wait for their first active frame.
        Host.Frame(frame);
    }

    public static void Run(float seconds)
    {
        // Counts frames, not scaled time: while Time.timeScale is 0 the frames still play but the
        // clock stands still. A span of zero or less plays none.
        for (int i = 0; i < Math.Round(seconds / frame); i++) Host.Frame(frame);
    }

    /// <summary>A left click on the object, through the camera, for one frame.</summary>
    public static void Click(string name)
    {
        // The ray starts at the camera plus the object's x and y offset and runs along +z. For
        // PauseButton it starts at (8, 14, -20) and meets its unit box 4.5 units on. The click
        // lasts this one frame.
        Host.Click(objects[name].transform.position - objects["MainCamera"].transform.position);
        Host.Frame(frame);
    }

    /// <summary>Calls a UI button's handler, such as UIController.OnRaceButtonDown, with the arguments given.</summary>
    public static void Press(string handler, params string[] arguments)
    {
        var parts = handler.Split('.');
        var component = objects.Values.Select(o => o.GetComponent(parts[0])).First(c => c != null);
        // Matches the component by exact type name and the method by public name and argument
        // count only; an exception in the handler comes wrapped in TargetInvocationException.
        var method = component.GetType().GetMethods().First(m => m.Name == parts[1] && m.GetParameters().Length == arguments.Length);
        // Words convert with the invariant culture, so "false" becomes a bool and "0.5" a float.
        method.Invoke(component, method.GetParameters().Select((p, i) => Convert.ChangeType(arguments[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
    }

    /// <summary>One line of what a player sees.</summary>
    public static string Show()
    {
        var mission = objects["MissionText"];
        var open = new[] { "PauseDialog", "TimesUpDialog", "SuccessDialog" }.Where(d => objects[d].activeSelf);
        var vehicles = new[] { "Trolley", "Crane" }.Select(v => $"{v} {objects[v].transform.position} turned {objects[v].transform.rotation.yaw:F0}");
        // Mission text shows only while MissionText and its parent MissionStatement are both
        // active.
        return $"time {objects["TimeText"].GetComponent<TextMesh>().text} | mission \"{(mission.activeInHierarchy ? mission.GetComponent<Text>().text : "")}\" | dialogs: {string.Join(" ", open)} | {string.Join(" | ", vehicles)}";
    }
}
