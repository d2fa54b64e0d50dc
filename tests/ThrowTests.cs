/*
 * These tests cover a game scene from aiming to scoring. A touch starts a torque gauge and an
 * aiming arrow. Releasing the touch throws the selected Controller_Dagger with force from the
 * arrow and spin from the gauge. Contacts with tagged objects then stick the blade, score, miss or
 * reload. The tests also check the fruit launcher's pool and the coin particle pool.
 */
using System.Collections.Generic;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ThrowTests
{
    [Fact]
    public void ATouchOffTheUiAimsTheArrowAndItsEndThrowsTheSelectedBlade()
    {
        Game.Boot();
        BM_GameManager.Instance.UnlockType(ItemType.Axe);
        Game.Go("Start");
        Game.Go("Inn");
        List<Controller_Dagger> blades = Scenes.All<Controller_Dagger>();
        Controller_Dagger blade = Assert.Single(blades);
        // With Axe unlocked, the single blade spawned is an Axe, and the arrow and follow camera
        // point at it.
        Assert.Equal(ItemType.Axe, blade.itemType);
        UIGagueArrow arrow = Scenes.All<UIGagueArrow>()[0];
        Assert.Same(blade.EnablePowerGaguePos, arrow.GaguePos[1]);
        Assert.Same(blade.gameObject, Scenes.All<FollowCamera>()[0].target);

        // This touch does not aim: the blade stays kinematic and no torque gauge appears.
        Scenes.Touch(TouchPhase.Began, 640, 1220);
        Scenes.Touch(TouchPhase.Moved, 640, 900);
        Scenes.Touch(TouchPhase.Ended, 640, 900);
        Assert.True(blade.rig.isKinematic);
        Assert.Empty(Scenes.All<UIGagueTorque>());

        Scenes.Touch(TouchPhase.Began, 360, 600);
        UIGagueTorque torque = Assert.Single(Scenes.All<UIGagueTorque>());
        Vector3 start = blade.EnablePowerGaguePos.position;
        // A drag down and to the left puts the arrow tip up and to the right of the start, against
        // the drag.
        Scenes.Touch(TouchPhase.Moved, 330, 500);
        Vector3 tip = arrow.ArrowPoint.position;
        Assert.True(tip.x > start.x && tip.y > start.y);
        // GetDegree is normalised into 0–360 so that it can be compared with the Euler angle.
        Assert.Equal((arrow.GetDegree(start, tip) + 360) % 360, arrow.ArrowRot.eulerAngles.z, 2);
        Scenes.Touch(TouchPhase.Moved, 330, -5000);
        tip = arrow.ArrowPoint.position;
        // A very long drag is clamped so that the tip sits at viewport height 0.9.
        Assert.Equal(0.9f, arrow._mainCamera.WorldToViewportPoint(tip).y, 4);
        // The spin is read after 0.3 s and before release, because the gauge value changes over
        // time.
        Scenes.Wait(0.3f);
        float spin = torque.ReturnTorqueValue() * blade.addtoque;
        Scenes.Touch(TouchPhase.Ended, 330, -5000);

        Assert.False(blade.rig.isKinematic);
        // The throw sets velocity to (tip - start) × addforce and angular z to torque × addtoque.
        // Angular drag is | |spin| - objMassValue |.
        Vector3 force = (tip - start) * blade.addforce;
        Assert.Equal(force.x, blade.rig.velocity.x, 3);
        Assert.Equal(force.y, blade.rig.velocity.y, 3);
        Assert.Equal(spin, blade.rig.angularVelocity.z, 3);
        Assert.Equal(Mathf.Abs(Mathf.Abs(spin) - blade.objMassValue), blade.rig.angularDrag, 3);
        Assert.True(Game.Playing("Shoot"));
        Assert.Empty(Scenes.All<UIGagueTorque>());
    }

    [Fact]
    public void TheStoneAtTheRightAngleSticksTheBladeAndTheFirstFruitOfAThrowScores()
    {
        Controller_Dagger blade = Game.Start("Inn");
        Scenes.Touch(TouchPhase.Began, 360, 600);
        Scenes.Touch(TouchPhase.Ended, 360, 300);
        // Contacts at 0 and 90 leave the blade flying, but 20 sticks it. Sticking scores 100,
        // saves Coin, starts one coin particle and the Hit sound, and shakes the camera for under
        // 1 s.
        Scenes.Contact(false, "stone", 0);
        Assert.False(blade.rig.isKinematic);
        Scenes.Wait(0.1f);
        Scenes.Contact(false, "stone", 90);
        Assert.False(blade.rig.isKinematic);
        Vector3 rest = Camera.main.transform.localPosition;
        Scenes.Contact(false, "stone", 20);

        Assert.True(blade.rig.isKinematic);
        Assert.Equal(100, blade.Score);
        Assert.Equal("100", blade.CountText.text);
        Assert.Equal("100", blade.HaveCoin.text);
        Assert.Contains("Coin=100", File.ReadAllText(Host.PrefsFile()));
        Assert.Single(Scenes.All<ParticleCoin>());
        Assert.True(Game.Playing("Hit"));
        Host.Step(Scenes.Frame);
        Assert.NotEqual(rest, Camera.main.transform.localPosition);
        Scenes.Wait(1);
        Assert.Equal(rest, Camera.main.transform.localPosition);

        Scenes.Obj("kiwi", new Vector3(0, 2, 0), null, "kiwi").AddComponent<Collider>();
        Scenes.Obj("apple", new Vector3(0, 2, 0), null, "apple").AddComponent<Collider>();
        Scenes.Contact(false, "kiwi", null);
        Scenes.Contact(false, "apple", null);
        // Each fruit adds 100: 100 + 100 + 100 = 300. The next throw adds 200 more through the
        // stone and the apple, and Coin matches the score.
        Assert.Equal(300, blade.Score);
        Game.Throw();
        Scenes.Contact(false, "stone", -20);
        Scenes.Contact(false, "apple", null);
        Assert.Equal(500, blade.Score);
        Assert.Equal(500, BM_GameManager.Instance.Coin);
    }

    [Fact]
    public void AMissPaysOnceShowsAnInterstitialAndReloadsTheSceneAfterTwoSeconds()
    {
        Controller_Dagger blade = Game.Start("Inn");
        // Entering the game counts one play.
        Assert.Equal(1, PlayerPrefs.GetInt("PlayCount"));
        Game.Throw();
        Scenes.Contact(true, "Bottom", null);
        Scenes.Contact(true, "stone", null);
        // The second contact after a miss pays nothing more. The miss plays NoHit, shows one
        // interstitial and starts no coin particle.
        Assert.Equal(100, blade.Score);
        Assert.Equal(100, BM_GameManager.Instance.Coin);
        Assert.Empty(Scenes.All<ParticleCoin>());
        Assert.True(Game.Playing("NoHit"));
        Assert.Equal(1, MobileAds.InterstitialsShown);
        // The blade still exists at 1.9 s and is gone by 2.1 s. The reload counts a second play.
        Scenes.Wait(1.9f);
        Assert.True(blade != null);
        Scenes.Wait(0.2f);
        Assert.True(blade == null);
        Assert.Equal("Game1", SceneManager.GetActiveScene().name);
        Assert.Equal(2, PlayerPrefs.GetInt("PlayCount"));

        blade = Scenes.All<Controller_Dagger>()[0];
        Game.Throw();
        Scenes.Contact(true, "stone", null);
        Assert.Equal(2, MobileAds.InterstitialsShown);
        Assert.Single(Scenes.All<ParticleCoin>());
    }

    [Fact]
    public void ShootAppleLaunchesAFreshPooledFruitEveryTwoSecondsAndFruitSlicesAndResets()
    {
        Controller_Dagger blade = Game.Start("Inn");
        // The pool holds 20 fruits, 10 of them kiwis.
        Assert.Equal(10, Game.Made<TestFruit>().FindAll(f => f.CompareTag("kiwi")).Count);
        Assert.Equal(20, Game.Made<TestFruit>().Count);
        Vector3 launcher = Scenes.All<ShootApple>()[0].transform.position;
        // A fixed seed makes the sequence of fruits the same on every run.
        Random.InitState(7);
        int apples = 0, kiwis = 0;
        TestFruit last = null;
        for (int launch = 0; launch < 30; launch++)
        {
            if (launch == 1)
            {
                Game.Throw();
                Scenes.Contact(false, "stone", 0);
            }
            TestFruit fruit = null;
            while (fruit == null)
            {
                Host.Step(Scenes.Frame);
                // A launched fruit is recognised by an upward velocity of exactly 4.
                fruit = Game.Made<TestFruit>().Find(f => f.GetComponent<Rigidbody>().velocity.y == 4);
            }
            // Every launch starts at the launcher and uses a different fruit from the previous
            // one. The first launch is an apple.
            Assert.Equal(launcher, fruit.transform.position);
            Assert.NotSame(last, fruit);
            last = fruit;
            Assert.True(launch > 0 || fruit.CompareTag("apple"));
            if (fruit.CompareTag("apple"))
                apples++;
            else
                kiwis++;
        }
        Assert.True(apples > kiwis && kiwis > 0);

        TestFruit flying = Scenes.All<TestFruit>()[0];
        // A stone trigger does not slice the fruit. The blade's trigger sets Slice on both
        // animators, and the fruit then deactivates and returns to the launcher.
        flying.gameObject.SendMessage("OnTriggerEnter", Scenes.Find<Collider>("Stone"));
        Assert.Empty(flying.animators[0].triggers);
        flying.gameObject.SendMessage("OnTriggerEnter", blade.GetComponent<Collider>());
        Assert.Equal(new[] { "Slice" }, flying.animators[0].triggers);
        Assert.Equal(new[] { "Slice" }, flying.animators[1].triggers);
        while (flying.gameObject.activeSelf)
            Host.Step(Scenes.Frame);
        Assert.Equal(launcher, flying.transform.position);
    }

    [Fact]
    public void CoinsArePooledAFrameAfterTheStartAndReusedInTurnUntilTheirParticlesStop()
    {
        Game.Boot();
        Game.Go("Start");
        Game.Press("Inn");
        while (SceneManager.GetActiveScene().name != "Game1")
            Host.Step(Scenes.Frame);
        // The pool is empty on the first frame of Game1 and holds 3 coins one frame later, all of
        // them inactive.
        Assert.Empty(Game.Made<ParticleCoin>());
        Host.Step(Scenes.Frame);
        List<ParticleCoin> coins = Game.Made<ParticleCoin>();
        Assert.Equal(3, coins.Count);
        Assert.Empty(Scenes.All<ParticleCoin>());

        CallParticleCoin call = Scenes.All<CallParticleCoin>()[0];
        // A fourth call on the 3-coin pool reuses coins[0], giving it position 4 and speed 4.
        // coins[1] keeps the value 2 from the second call.
        for (int i = 1; i <= 4; i++)
            call.ActiveCoin(new Vector3(i, 0, 0), i);
        Assert.Equal(3, Scenes.All<ParticleCoin>().Count);
        Assert.Equal(new Vector3(4, 0, 0), coins[0].transform.position);
        Assert.Equal(4, coins[0]._system.velocityOverLifetime.y.constantMax);
        Assert.Equal(2, coins[1]._system.velocityOverLifetime.y.constantMax);
        Assert.True(Game.Playing("CoinParicle"));
        // Every coin is inactive two frames after its particle duration ends.
        Scenes.Wait(coins[0]._system.duration + 2 * Scenes.Frame);
        Assert.Empty(Scenes.All<ParticleCoin>());
    }
}
