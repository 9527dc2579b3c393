/*
 * Each test plays the scene that Scene.Load builds through the constructor, and touches the game
 * only as a player would. It sets control values, runs Host.Frame, and reads back named objects'
 * positions, directions, texts and lights. Run holds its controls for the given frames and then
 * clears every control, including a mouse delta set directly before it. A frame is 0.02 s, so the
 * speeds in the assertions follow from frame counts: 10 frames are 0.2 s.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WeldeTra;
using Xunit;
using N = System.Numerics;

// The stand-in's scene is static: one test at a time, each with a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each thing the player can do, through the example's scene, as the player would play it.</summary>
public class GameTests
{
    const string W = "<Keyboard>/w", F = "<Keyboard>/f", Click = "<Mouse>/leftButton", Delta = "<Mouse>/delta";

    public GameTests() => Scene.Load();

    static GameObject Find(string name) => GameObject.Find(name);
    static string Text(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>Runs frames with the given controls held, then releases all of them.</summary>
    static void Run(int frames, params string[] held)
    {
        foreach (var path in held) Host.Controls[path] = new Vector2(1, 0);
        for (var i = 0; i < frames; i++) Host.Frame();
        Host.Controls.Clear();
    }

    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
        Assert.True(N.Vector3.Distance(expected, actual) < tolerance, $"expected {expected}, got {actual}");

    /// <summary>The way that yaw degrees to the right and pitch degrees up look.</summary>
    static Vector3 Look(double yaw, double pitch)
    {
        // For example, Look(0, 0) is (0, 0, 1) and Look(90, 0) is (1, 0, 0). This matches the
        // forward of Quaternion.Euler(-pitch, yaw, 0), the turn that Transform.LookAt builds.
        double y = yaw * Math.PI / 180, p = pitch * Math.PI / 180;
        return new Vector3((float)(Math.Cos(p) * Math.Sin(y)), (float)Math.Sin(p), (float)(Math.Cos(p) * Math.Cos(y)));
    }

    static GameObject Place(GameObject o, float x, float z) => Scene.Place(o, x, z);

    static GameObject Clone(float x, float z) => Place(UnityEngine.Object.Instantiate(Find("enemy")), x, z);

    [Fact]
    public void MouseTurnsAimAndTheCameraFollowsAtOneDegreeASecond()
    {
        // A delta of 3 held for 10 frames is expected to turn Aim 30 degrees right, one degree per
        // unit of delta.
        Host.Controls[Delta] = new Vector2(3, 0);
        Run(10);
        Near(Look(30, 0), Find("Aim").transform.forward);
        var cam = Find("FpsCam").transform;
        Near(Find("Capsule").transform.position, cam.position);
        var turned = Math.Acos(N.Vector3.Dot(cam.forward, Vector3.forward)) * 180 / Math.PI;
        Assert.InRange(turned, 0.19, 0.21);
        Assert.True(cam.forward.x > 0, "the camera turns toward Aim");
        // Run cleared the delta, so it is set again. Five frames of 50 would be 250 degrees up,
        // yet the pitch is expected to stop at 89.
        Host.Controls[Delta] = new Vector2(0, 50);
        Run(5);
        Near(Look(30, 89), Find("Aim").transform.forward);
    }

    [Fact]
    public void WalkingFollowsAimFlatSprintsAndStopsWithItsHandler()
    {
        var capsule = Find("Capsule").transform;
        Host.Controls[Delta] = new Vector2(90, 30);
        Run(1);
        // Aim now faces +x and looks 30 degrees up. W for 10 frames moves the capsule from x -188
        // to -187, 5 units a second, yet its height stays 8.6.
        Run(10, W);
        Near(new Vector3(-187, 8.6f, -4), capsule.position);
        Near(Find("Aim").transform.forward, capsule.forward);
        Run(10, W, "<Keyboard>/leftShift");
        Near(new Vector3(-185.5f, 8.6f, -4), capsule.position);
        // Facing +x, right is -z, so D moves z from -4 to -5.
        Run(10, "<Keyboard>/d");
        Near(new Vector3(-185.5f, 8.6f, -5), capsule.position);
        var handler = capsule.GetComponent<PlayerMoveHandler>();
        handler.enabled = false;
        Run(10, W);
        Near(new Vector3(-185.5f, 8.6f, -5), capsule.position);
        handler.enabled = true;
        Run(10, W);
        Near(new Vector3(-184.5f, 8.6f, -5), capsule.position);
        // Physics starts gravity at (0, -9.81, 0) and Scene.Load sets none, so this expects the
        // game's scripts to have set it.
        Assert.Equal(new Vector3(0, -9, 0), Physics.gravity);
    }

    [Fact]
    public void EachNewEnemyContactCostsAPointAndAtZeroThePlayerRespawns()
    {
        // The capsule and the clone both at (0, 0) overlap; five frames of that one contact are
        // expected to cost a single point.
        var capsule = Place(Find("Capsule"), 0, 0);
        var clone = Clone(0, 0);
        Run(5);
        Assert.Equal("Health:99", Text("hp"));
        Place(Find("enemy"), 0, 0);
        Run(1);
        Assert.Equal("Health:99", Text("hp"));
        Place(Find("enemy"), 500, 500);
        Place(Find("med"), 0, 0);
        Run(1);
        Assert.Equal("Health:100", Text("hp"));
        Assert.Null(Find("med"));
        // Each pass moves the clone 50 away and back, so every return is a new contact. The 100
        // returns take health from 100 to 0, which is expected to put the capsule back at its
        // start with full health.
        for (var i = 0; i < 100; i++)
        {
            Place(clone, 0, 50);
            Run(1);
            Place(clone, 0, 0);
            Run(1);
        }
        Near(new Vector3(-188, 8.6f, -4), capsule.transform.position);
        Assert.Equal("Health:100", Text("hp"));
    }

    [Fact]
    public void EachPressOfFTogglesTheFlashlightWhichFollowsTheCamera()
    {
        var light = Find("FlashLight").GetComponent<Light>();
        Run(1, F);
        Assert.Equal(0, light.range);
        // Run cleared F, but no frame ran before it is set again, so the action never sees it
        // released and does not fire. The empty Run(1) releases it, and the next press restores
        // range 42.
        Run(5, F);
        Assert.Equal(0, light.range);
        Run(1);
        Run(1, F);
        Assert.Equal(42, light.range);
        Place(Find("Capsule"), 0, 0);
        Host.Controls[Delta] = new Vector2(45, 0);
        Run(30);
        var cam = Find("FpsCam").transform;
        Near(new Vector3(0, 8.6f, 0), Find("FlashLight").transform.position);
        Near(cam.forward, Find("FlashLight").transform.forward, 1e-6f);
        Assert.NotEqual(Vector3.forward, cam.forward);
    }

    [Fact]
    public void ShotsKillCloneEnemiesForScoreAndBreakTheColaMachine()
    {
        Clone(-188, 1);
        Run(1, Click);
        Assert.Null(Find("enemy(Clone)"));
        Assert.Equal("Score:1", Text("score"));
        Run(1);
        Clone(-188, 1);
        Run(1, Click);
        Assert.Equal("Score:2", Text("score"));
        Place(Find("enemy"), -188, 2);
        Run(1, Click);
        Assert.NotNull(Find("enemy"));
        Place(Find("enemy"), 500, 500);
        Run(1);
        Run(1, Click);
        Assert.Null(Find("ColaMachine"));
        Run(1);
        // The cola machine 12 units ahead was shot, but a clone 51 units ahead survives with the
        // score unchanged.
        Clone(-188, 47);
        Run(1, Click);
        Assert.NotNull(Find("enemy(Clone)"));
        Assert.Equal("Score:2", Text("score"));
        // A handler enabled again still fires one shot a click, and the score goes on.
        var handler = Find("Gun").GetComponent<shootHandler>();
        handler.enabled = false;
        handler.enabled = true;
        Run(1);
        // With clones 5 and 7 units ahead, one click kills only the nearer. That leaves the one at
        // z 3 and the one at z 47.
        Clone(-188, 1);
        Clone(-188, 3);
        Run(1, Click);
        Assert.Equal("Score:3", Text("score"));
        Assert.Equal(2, Host.Objects.Count(o => o.name == "enemy(Clone)"));
    }

    [Fact]
    public void HoldingTheButtonFlashesTheGunFireUntilShortlyAfterRelease()
    {
        var fire = Find("gunFire").GetComponent<Light>();
        Run(3, Click);
        Assert.True(fire.enabled);
        Run(10);
        Assert.False(fire.enabled);
    }

    [Fact]
    public void TheGunTurnsWithEachFramesHorizontalMouseDelta()
    {
        Host.Controls[Delta] = new Vector2(3, 5);
        Run(10);
        Near(Look(30, 0), Find("Gun").transform.forward);
    }

    [Fact]
    public void EnemyWandersAndTurnsLeftFromBoxesElseChasesThePlayerInSight()
    {
        // The clone copies the enemy's turn to +x and is expected to go 12 units along it in 100
        // frames, 2 s.
        var clone = Clone(0, 0).transform;
        Run(100);
        Near(new Vector3(12, 8.6f, 0), clone.position);
        Near(new Vector3(1, 0, 0), clone.forward);
        Place(Find("ColaMachine"), 16, 0);
        Run(10);
        Assert.True(clone.forward.z > 0.1f, $"turned to {clone.forward}");

        var enemy = Find("enemy").transform;
        // The player is 12 units from the original enemy at (-200, -4), nearly straight ahead. In
        // 10 frames the enemy should face the player and close 0.1 units, half a unit a second.
        var player = Place(Find("Capsule"), -188, -3.7f).transform;
        var before = N.Vector3.Distance(player.position, enemy.position);
        Run(10);
        Near(N.Vector3.Normalize((N.Vector3)player.position - (N.Vector3)enemy.position), enemy.forward);
        Assert.InRange(before - N.Vector3.Distance(player.position, enemy.position), 0.099, 0.101);
        // A later ray of the fan hits a wall: the player is still in sight.
        Place(Find("ColaMachine"), -195, -6);
        before = N.Vector3.Distance(player.position, enemy.position);
        Run(10);
        Assert.InRange(before - N.Vector3.Distance(player.position, enemy.position), 0.099, 0.101);
    }

    [Fact]
    public void TheSpawnerCopiesTheEnemyEveryTenSeconds()
    {
        // Ten seconds are 500 frames, so after 499 there is no clone and after 500 there is one,
        // at x -188, height 8.5, and z either 130 or -136.
        Run(499);
        Assert.Null(Find("enemy(Clone)"));
        Run(1);
        var clone = Find("enemy(Clone)").transform.position;
        Assert.Contains(clone.z, new[] { 130f, -136f });
        Assert.Equal(new Vector3(-188, 8.5f, clone.z), clone);
        Run(500);
        Assert.Equal(2, Host.Objects.Count(o => o.name == "enemy(Clone)"));
        Assert.Contains(Host.Objects.Last().transform.position.z, new[] { 130f, -136f });
    }
}
