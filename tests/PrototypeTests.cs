/*
 * These tests check the prototype blade, the GagueArrow and testAngle components in scenes built
 * by hand. Load registers a sceneLoaded handler that builds a camera, four tagged colliders and a
 * kinematic Player on every load, and the handler counts each load. Swipe sends a touch that
 * begins and ends. The first test uses that count to detect a reload after a fall. The other two
 * tests build their objects directly after Host.Reset(null) and do not load a scene.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PrototypeTests
{
    /// <summary>A test scene of its own: the prototype blade (Player) under the camera, and the
    /// stone, woods and bottom that it meets.</summary>
    static Player Load(out int[] loads)
    {
        // A one-element array holds the count because a lambda cannot capture an out parameter.
        // The handler and the caller share this one cell through loads.
        int[] count = { 0 };
        loads = count;
        Host.Reset(null, "Prototype");
        // The handler runs on every load, including the reload that the Player starts. Each run
        // rebuilds the scene and adds one to the count.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            count[0]++;
            Scenes.Obj("Main Camera", new Vector3(0, 0, -10), null, "MainCamera").AddComponent<Camera>();
            foreach (string tag in new[] { "stone", "leftWood", "rightWood", "Bottom" })
                Scenes.Obj(tag, Vector3.zero, null, tag).AddComponent<Collider>();
            GameObject blade = Scenes.Obj("Player", new Vector3(0, -3, 0));
            Player player = blade.AddComponent<Player>();
            Rigidbody rig = blade.AddComponent<Rigidbody>();
            // The body starts kinematic, so the first assertion after a swipe shows that the throw
            // released it.
            rig.isKinematic = true;
            // The assertions later read this same Rigidbody through GetComponent, so the name rig
            // must refer to it.
            Scenes.Set(player, "rig", rig);
            player.hitCover = new[] { Scenes.Obj("Cover", Vector3.zero, blade.transform), Scenes.Obj("Cover", Vector3.zero, blade.transform) };
        };
        SceneManager.LoadScene(0);
        // Waiting two frames lets the load and its handler run before the search.
        Scenes.Wait(2 * Scenes.Frame);
        // The Player is found in the scene because the local variable exists only inside the
        // handler.
        return Scenes.All<Player>()[0];
    }

    static Rigidbody Swipe(Player player, float fromX, float toX)
    {
        // Every swipe drops 300 pixels in y, from 600 to 300, and moves toX - fromX in x.
        Scenes.Touch(TouchPhase.Began, fromX, 600);
        Scenes.Touch(TouchPhase.Ended, toX, 300);
        return player.GetComponent<Rigidbody>();
    }

    [Fact]
    public void ASwipeThrowsThePrototypeBladeWhichSticksByAngleOrCrashesAndReloads()
    {
        Player player = Load(out int[] loads);
        Rigidbody rig = Swipe(player, 400, 300);
        Assert.False(rig.isKinematic);
        // Velocity points against the swipe. A swipe from 400 to 300 moves -100 in x and gives
        // +100/720 × 0.25 ≈ 0.0347. The 300-pixel drop gives +300/1280 × 0.25 ≈ 0.0586.
        Assert.Equal(100f / 720 * 0.25f, rig.velocity.x, 5);
        Assert.Equal(300f / 1280 * 0.25f, rig.velocity.y, 5);
        Assert.Equal(-3 * 0.02f, rig.angularVelocity.z, 5);

        // A stone contact at 40 leaves the blade flying, but one at -20 sticks it.
        Scenes.Contact(false, "stone", 40);
        Assert.False(rig.isKinematic);
        Scenes.Contact(false, "stone", -20);
        Assert.True(rig.isKinematic);

        Swipe(player, 300, 400);
        // A left-to-right swipe flips the spin to +0.06, so the spin's sign follows the swipe
        // direction.
        Assert.Equal(3 * 0.02f, rig.angularVelocity.z, 5);
        Assert.False(player.hitCover[0].activeSelf);
        // Wood contacts at 200 and 135 do not stick the blade. A contact at 260 sticks it and
        // shows both covers. A later contact at 90 sticks it too.
        Scenes.Contact(false, "leftWood", 200);
        Assert.False(rig.isKinematic);
        Scenes.Contact(false, "rightWood", 135);
        Assert.False(rig.isKinematic);
        Scenes.Contact(false, "leftWood", 260);
        Assert.True(rig.isKinematic && player.hitCover[0].activeSelf && player.hitCover[1].activeSelf);
        Swipe(player, 300, 400);
        Scenes.Contact(false, "rightWood", 90);
        Assert.True(rig.isKinematic);

        Swipe(player, 300, 400);
        Scenes.Contact(true, "Bottom", null);
        // A Bottom contact does not reload at once.
        Assert.Equal(1, loads[0]);
        Scenes.Wait(0.1f);
        Scenes.Contact(true, "Bottom", null);
        Scenes.Contact(false, "stone", 0);
        Assert.False(rig.isKinematic);
        // At this point the first Bottom contact was 1.55 s ago and the second 1.45 s ago. The
        // count reaches 2 and not 3 by 1.65 s, so the two contacts lead to a single reload.
        Scenes.Wait(1.45f);
        Assert.Equal(1, loads[0]);
        Scenes.Wait(0.1f);
        Assert.Equal(2, loads[0]);
        // Unity's overloaded == reports a destroyed object as null, which shows that the reload
        // removed the old Player.
        Assert.True(player == null);
    }

    [Fact]
    public void GagueArrowShowsOnTheFirstClickDragsItsTargetAndResetsAtTheEnd()
    {
        Host.Reset(null);
        GagueArrow gague = Scenes.Obj("GagueArrow", Vector3.zero).AddComponent<GagueArrow>();
        gague.PowerArrow = Scenes.Obj("PowerArrow", Vector3.zero);
        gague.PowerArrow.SetActive(false);
        gague.target = Scenes.Obj("Target", new Vector3(1, -2, -3)).transform;
        gague.startPoint = Scenes.Obj("Start", new Vector3(1, -2, 0)).transform;
        gague.rotValue = Scenes.Obj("Rot", Vector3.zero).transform;
        gague.line = gague.gameObject.AddComponent<LineRenderer>();
        // Initialize runs after every field is assigned.
        gague.Initialize();

        // The first click shows the arrow but leaves the target where it was.
        gague.FristClick(new Vector3(0.5f, 0.5f, 0));
        Assert.True(gague.PowerArrow.activeSelf);
        Assert.Equal(new Vector3(1, -2, -3), gague.target.position);
        // The pointer moves by (+0.1, -0.1), and the target moves from (1, -2) to (0, -1). That is
        // (-1, +1), against the drag. The line's second point follows the target.
        gague.FristClick(new Vector3(0.6f, 0.4f, 0));
        Vector3 moved = gague.target.position;
        Assert.Equal(0, moved.x, 4);
        Assert.Equal(-1, moved.y, 4);
        Assert.Equal(moved, gague.line.GetPosition(1));
        Assert.Equal(45, gague.rotValue.eulerAngles.z, 3);

        // EndClick returns the original and the dragged positions. It then hides the arrow, puts
        // the target back and zeroes the rotation.
        Vector3[] ends = gague.EndClick();
        Assert.Equal(new Vector3(1, -2, -3), ends[0]);
        Assert.Equal(moved, ends[1]);
        Assert.False(gague.PowerArrow.activeSelf);
        Assert.Equal(new Vector3(1, -2, -3), gague.target.position);
        Assert.Equal(0, gague.rotValue.eulerAngles.z, 3);
    }

    [Fact]
    public void TestAngleLogsItsRotationZEachFrame()
    {
        Host.Reset(null);
        GameObject go = Scenes.Obj("Angle", Vector3.zero);
        // The log prints the quaternion's z component, not the Euler angle. For 60° about z that
        // is sin(30°) = 0.5.
        go.transform.rotation = Quaternion.Euler(0, 0, 60);
        go.AddComponent<testAngle>();
        // Console.Out is saved and restored so that later output reaches the real console again.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        Host.Step(Scenes.Frame);
        Host.Step(Scenes.Frame);
        Console.SetOut(console);
        // Split leaves an empty string after the final newline, so two frames give two lines and
        // one "".
        Assert.Equal(new[] { "0.5", "0.5", "" }, log.ToString().Split(Environment.NewLine));
    }
}
