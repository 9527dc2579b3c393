// The host's part, which Unity itself plays: loads the game's scene, then runs a step a line of
// standard input, "FRAMES [CONTROL ...]", and prints the scene after each step.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WeldeTra;

// Scene.Load wires the game's objects together with Host.SetField. After that the loop touches
// only shared static state: it writes Host.Controls before a step and reads Host.Objects after it.
// Each line's controls replace the previous line's, so a key or mouse delta stays held for every
// frame of its own step and is released when the next line is read. The time printed comes from
// the running frame total.
Scene.Load();
var frames = 0;
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // NumberStyles.None accepts digits only, so a line starting "-3", "+3" or with a count too
    // large for an int is skipped. A count of "0" runs no frame and prints the scene again.
    if (words.Length == 0 || !int.TryParse(words[0], NumberStyles.None, CultureInfo.InvariantCulture, out var count))
    {
        Console.Error.WriteLine($"skipped, not a whole number of frames: {line}");
        continue;
    }
    Host.Controls.Clear();
    foreach (var control in words.Skip(1))
    {
        // For example "10 w leftShift" holds <Keyboard>/w and <Keyboard>/leftShift at (1, 0) for
        // ten frames; only "leftButton" goes to the mouse.
        if (control.StartsWith("delta="))
        {
            // A delta missing its second number, or holding something that is not a number,
            // throws, and nothing here catches it.
            var d = control[6..].Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
            Host.Controls["<Mouse>/delta"] = new Vector2(d[0], d[1]);
        }
        else Host.Controls[(control == "leftButton" ? "<Mouse>/" : "<Keyboard>/") + control] = new Vector2(1, 0);
    }
    for (var i = 0; i < count; i++) Host.Frame();
    frames += count;
    // Each frame is 0.02 s, so 75 frames print t=1.50.
    Console.WriteLine(FormattableString.Invariant($"t={frames * 0.02:F2}"));
    foreach (var o in Host.Objects)
    {
        var state = $"{o.name} pos={o.transform.position} fwd={o.transform.forward}";
        if (o.GetComponent<Text>() is Text text) state += $" text={text.text}";
        if (o.GetComponent<Light>() is Light light) state += FormattableString.Invariant($" light={light.range},{(light.enabled ? "on" : "off")}");
        Console.WriteLine(state);
    }
}

/// <summary>The game's scene, built in code; Unity would load it from the scene file.</summary>
public static class Scene
{
    /// <summary>Empties the stand-in and builds the scene, setting the [SerializeField] fields as a scene load does.</summary>
    public static void Load()
    {
        // Clearing first lets Load be called again for a fresh scene, as each test does.
        Host.Clear();
        var capsule = Box("Capsule", -188, -4);
        // With a Rigidbody, the capsule's box starts contacts even with boxes that have none, such
        // as med.
        capsule.AddComponent<Rigidbody>();
        var aim = Place(new GameObject("Aim"), -188, -4);
        var move = capsule.AddComponent<PlayerMove>();
        // Field names must match the scripts' fields: GetField gives null for an unknown name, and
        // SetValue on that null throws.
        Host.SetField(move, "playerToMove", capsule.transform);
        Host.SetField(move, "CamOri", aim.transform);
        Host.SetField(capsule.AddComponent<PlayerMoveHandler>(), "movementController", move);

        var cam = new GameObject("FpsCam");
        var rotate = cam.AddComponent<CameraRotate>();
        Host.SetField(rotate, "target", aim.transform);
        Host.SetField(rotate, "offset", capsule.transform);
        Host.SetField(cam.AddComponent<CameraHandler>(), "MouseController", rotate);

        var flashLight = new GameObject("FlashLight");
        flashLight.AddComponent<Light>().range = 42;
        var flash = flashLight.AddComponent<FlashLight>();
        Host.SetField(flash, "playerCam", cam.transform);
        Host.SetField(flashLight.AddComponent<FlashLightHandler>(), "flashController", flash);

        var gun = new GameObject("Gun");
        var shoot = gun.AddComponent<shooting>();
        foreach (var script in new Component[] { gun.AddComponent<GunBehavior>(), shoot })
        {
            Host.SetField(script, "playerCam", cam.transform);
            Host.SetField(script, "player", capsule.transform);
        }
        Host.SetField(gun.AddComponent<shootHandler>(), "shootController", shoot);

        new GameObject("gunFire").AddComponent<Light>().enabled = false;
        new GameObject("hp").AddComponent<Text>().text = "Health:100";
        new GameObject("score").AddComponent<Text>().text = "Score:0";
        Box("med", -183, -4);
        Box("ColaMachine", -188, 8);
        var enemy = Box("enemy", -200, -4);
        // A 90 degree turn about y makes the enemy face +x, so its forward is (1, 0, 0).
        enemy.transform.rotation = Quaternion.Euler(0, 90, 0);
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<Enemy>();
        new GameObject("Spawner").AddComponent<enemyCreater>();
    }

    /// <summary>Puts an object at (x, 8.6, z), the height that the scene's objects stand at.</summary>
    public static GameObject Place(GameObject o, float x, float z)
    {
        o.transform.position = new Vector3(x, 8.6f, z);
        return o;
    }

    /// <summary>
    /// The collider is 1 wide, 2 tall and 1 deep around the placed point, so at height 8.6 it spans
    /// y from 7.6 to 9.6.
    /// </summary>
    static GameObject Box(string name, float x, float z)
    {
        var o = Place(new GameObject(name), x, z);
        o.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        return o;
    }
}
