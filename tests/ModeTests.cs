/*
 * Plays both game modes through the player's own steps and judges the level by where spawned
 * objects end up. Up mode has to lay out alternating pines, stick the blade in wood, raise the
 * camera rig, recycle the lowest pine to the top and move the moon by parallax. Side mode has to
 * space the woods, snap a stuck blade flat, and keep the camera, tree layers, clouds and recycled
 * woods moving along over a dozen hops.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ModeTests
{
    /// <summary>
    /// Gives the transforms of every live T, active or not, sorted ascending by world y when
    /// byHeight is set and by x otherwise. Index 0 is then the lowest or leftmost, and the tests
    /// keep these references to see later where recycled objects were moved.
    /// </summary>
    static List<Transform> Made<T>(bool byHeight) where T : Component
    {
        List<Transform> found = Game.Made<T>().ConvertAll(c => c.transform);
        found.Sort((a, b) => byHeight ? a.position.y.CompareTo(b.position.y) : a.position.x.CompareTo(b.position.x));
        return found;
    }

    [Fact]
    public void UpModeClimbsAlternatingPinesRecyclesThoseLeftBelowAndSticksInTheirWood()
    {
        Controller_Dagger blade = Game.Start("Up");
        Assert.Equal(-4, Physics.gravity.y);
        List<Transform> pines = Made<UpWoodObj>(true);
        Assert.Equal(6, pines.Count);
        // Pines next to each other by height must be 2.2 to 3.1 apart and swap tags each time, and
        // each must sit at x = -1.5 when tagged leftPine and at 1.5 otherwise.
        for (int i = 1; i < pines.Count; i++)
        {
            float gap = pines[i].position.y - pines[i - 1].position.y;
            Assert.InRange(gap, 2.2f, 3.1f);
            Assert.NotEqual(pines[i].gameObject.tag, pines[i - 1].gameObject.tag);
            Assert.Equal(pines[i].CompareTag("leftPine") ? -1.5f : 1.5f, pines[i].position.x);
        }
        Transform rig = Scenes.All<FollowCamera>()[0].transform;
        Assert.Equal(0, rig.position.y);

        Game.Throw();
        Scenes.Contact(false, "leftWood", 10);
        Scenes.Contact(false, "stone", 90);
        // Neither the wood contact with 10 nor the stone contact with 90 leaves the rigidbody
        // kinematic; only the wood contact with 90 sticks the blade.
        Assert.False(blade.rig.isKinematic);
        Scenes.Contact(false, "leftWood", 90);
        Assert.True(blade.rig.isKinematic && blade.hitCover[0].activeSelf && blade.hitCover[1].activeSelf);
        Assert.Equal(100, blade.Score);
        Assert.True(Game.Playing("Hit"));

        // pines[0] is the lowest pine. Holding the blade at y 30 for three seconds must lift the
        // rig to 32 and move that pine above the old top by at most the largest gap, 3.1.
        float top = pines[5].position.y;
        blade.transform.position = new Vector3(0, 30, 0);
        Scenes.Wait(3);
        Assert.Equal(32, rig.position.y);
        Assert.True(pines[0].position.y > top && pines[0].position.y <= top + 3.1f);
        Assert.Equal(pines[0].CompareTag("leftPine") ? -1.5f : 1.5f, pines[0].position.x);
        Color band = Scenes.All<FollowCamera>()[0].backColor[1];
        Assert.Equal(band.b, Camera.main.backgroundColor.b, 1);

        Transform moon = Scenes.All<FollowCamera>()[0].moon;
        // The blade rises 5 between two single frames, so the moon must rise 5 × 0.5 = 2.5,
        // checked to three decimals.
        blade.transform.position = new Vector3(0, 53, 0);
        Host.Step(Scenes.Frame);
        float moonY = moon.position.y;
        blade.transform.position = new Vector3(0, 58, 0);
        Host.Step(Scenes.Frame);
        Assert.Equal(moonY + 5 * 0.5f, moon.position.y, 3);
    }

    [Fact]
    public void SideModeSpacesTheWoodsRecyclesThoseLeftBehindAndSnapsTheStuckBladeFlat()
    {
        Controller_Dagger blade = Game.Start("Side");
        Assert.Equal(-9.81f, Physics.gravity.y);
        List<Transform> woods = Made<SideWoodObj>(false);
        Assert.Equal(10, woods.Count);
        // The leftmost wood sits at (3, -4, 0) with the smallest height scale, 11.09116; each next
        // wood is 2.5 to 3.5 further right, with a scale from 11.09116 up to 25.
        Assert.Equal(new Vector3(3, -4, 0), woods[0].position);
        Assert.Equal(11.09116f, woods[0].localScale.y);
        for (int i = 1; i < woods.Count; i++)
        {
            Assert.InRange(woods[i].position.x - woods[i - 1].position.x, 2.5f, 3.5f);
            Assert.InRange(woods[i].localScale.y, 11.09116f, 25);
        }

        Game.Throw();
        Scenes.Contact(false, "stone", 20);
        Assert.True(blade.rig.isKinematic);
        Assert.Equal(-1.3f, blade.transform.position.z);
        // Compared as text, which rounds to two decimals: the stuck blade must be turned only
        // about z, by the 20 passed to the contact.
        Assert.Equal(new Vector3(0, 0, 20).ToString(), blade.transform.eulerAngles.ToString());

        List<Transform> layers = Made<Transform>(false).FindAll(t => t.name == "Tree");
        List<ParallaxCloud> clouds = Scenes.All<ParallaxCloud>();
        float furthest = woods[9].position.x;
        float cloudLow = 5, cloudHigh = -5;
        // Hop by hop, as the player goes: throw, reach the nearest wood ahead and stick in it.
        for (int hop = 0; hop < 12; hop++)
        {
            float x = blade.transform.position.x;
            Game.Throw();
            // The list is sorted by x, so Find gives the nearest wood ahead; the blade is set onto
            // it and stuck, then 90 frames run while the first cloud's local x is tracked.
            Transform ahead = Made<SideWoodObj>(false).Find(w => w.position.x > x);
            Assert.NotNull(ahead);
            blade.transform.position = new Vector3(ahead.position.x, 0, 0);
            Scenes.Contact(false, "stone", 10);
            Assert.True(blade.rig.isKinematic);
            for (int i = 0; i < 90; i++)
            {
                Host.Step(Scenes.Frame);
                cloudLow = System.Math.Min(cloudLow, clouds[0].transform.localPosition.x);
                cloudHigh = System.Math.Max(cloudHigh, clouds[0].transform.localPosition.x);
            }
        }
        Assert.Equal(blade.transform.position.x + 2, Camera.main.transform.position.x);
        // woods[0], once the leftmost wood, must have been recycled to one spacing past the old
        // rightmost one, and the tree layers must stay exactly 10 apart.
        Assert.InRange(woods[0].position.x - furthest, 2.5f, 3.5f);
        layers.Sort((a, b) => a.position.x.CompareTo(b.position.x));
        Assert.True(layers[4].position.x >= Camera.main.transform.position.x - 10);
        for (int i = 1; i < layers.Count; i++)
            Assert.Equal(10, layers[i].position.x - layers[i - 1].position.x);
        Assert.True(cloudLow < -4.9f && cloudHigh > 4.9f);

        Game.Throw();
        Scenes.Contact(true, "Bottom", null);
        Assert.True(blade.rig.angularVelocity.x != 0 && blade.rig.angularVelocity.y != 0);
    }
}
