/*
 * These tests drive the shop through its Left, Right, Use and Buy buttons and through touch drags.
 * They check the camera's x against each ShopWeapon's Position, the prices, the coins, the shared
 * material of locked blades and the saved prefs. The second test checks that the row of blades
 * wraps around as the camera moves along.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// The blade of a given type is found among the ShopWeapon objects that Game.Made returns.
    /// </summary>
    static ShopWeapon Weapon(ItemType type)
    {
        return Game.Made<ShopWeapon>().Find(w => w._GetType() == type);
    }

    /// <summary>A press of Left or Right: the next blade along.</summary>
    static void Slide(string button)
    {
        Game.Press(button);
        // One second lets the camera finish sliding.
        Scenes.Wait(1);
    }

    static string Price() { return Scenes.Find<Text>("Price").text; }

    [Fact]
    public void TheShopSlidesToTheNearerBladeAndBuysOrChoosesIt()
    {
        Game.Boot();
        BM_GameManager.Instance.IncreaseCoin(250);
        Game.Go("Start");
        Game.Go("Shop");
        Transform camera = Camera.main.transform;
        Assert.Equal(Weapon(ItemType.Dagger).Position.position.x, camera.position.x);
        // Types 1 to 9 are locked and share Axe's material. Dagger, type 0, is owned and has its
        // own material.
        Material black = Weapon(ItemType.Axe).mesh.material;
        Assert.NotSame(black, Weapon(ItemType.Dagger).mesh.material);
        for (int i = 1; i < 10; i++)
            Assert.Same(black, Weapon((ItemType)i).mesh.material);
        Assert.Equal("250", Scenes.Find<Text>("Coins").text);

        Slide("Right");
        Assert.Equal(Weapon(ItemType.Axe).Position.position.x, camera.position.x);
        Assert.Equal("200", Price());
        // Use on a locked blade keeps Dagger selected and shows no BlockButton.
        Game.Press("Use");
        Assert.Equal(ItemType.Dagger, BM_GameManager.Instance.SelectedItem);
        Assert.Null(Scenes.Find<Image>("BlockButton"));

        Game.Press("Buy");
        Host.Step(Scenes.Frame);
        // Buying costs 250 - 200 = 50 coins, selects Axe, saves Coin 50, Axe 1 and SelectItem 1,
        // gives Axe its own material and shows BlockButton.
        Assert.Equal(50, BM_GameManager.Instance.Coin);
        Assert.Equal(ItemType.Axe, BM_GameManager.Instance.SelectedItem);
        Assert.Equal(new[] { 50, 1, 1 }, new[] { PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("Axe"), PlayerPrefs.GetInt("SelectItem") });
        Assert.NotSame(black, Weapon(ItemType.Axe).mesh.material);
        Assert.Equal("50", Scenes.Find<Text>("Coins").text);
        Assert.NotNull(Scenes.Find<Image>("BlockButton"));

        Slide("Right");
        Assert.Equal("300", Price());
        Game.Press("Buy");
        Host.Step(Scenes.Frame);
        // Awl costs 300, more than the 50 coins left, so the purchase does nothing.
        Assert.Equal(50, BM_GameManager.Instance.Coin);
        Assert.False(BM_GameManager.Instance.CheckItemUnlocked(ItemType.Awl));
        Assert.Null(Scenes.Find<Image>("BlockButton"));

        // A 100-pixel drag in 20-pixel steps puts Awl between 1.6 and 1.7 units from the camera.
        // On release the camera snaps back to Axe.
        Scenes.Touch(TouchPhase.Began, 360, 640);
        for (int x = 380; x <= 460; x += 20)
            Scenes.Touch(TouchPhase.Moved, x, 640);
        Assert.InRange(Weapon(ItemType.Awl).Position.position.x - camera.position.x, 1.6f, 1.7f);
        Scenes.Touch(TouchPhase.Ended, 460, 640);
        Scenes.Wait(1);
        Assert.Equal(Weapon(ItemType.Axe).Position.position.x, camera.position.x);
        Slide("Left");
        // An owned blade shows an empty price, and Use selects it and saves SelectItem 0.
        Assert.Equal("", Price());
        Game.Press("Use");
        Assert.Equal(ItemType.Dagger, BM_GameManager.Instance.SelectedItem);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectItem"));
    }

    [Fact]
    public void TheRowOfBladesLoopsAsTheCameraNearsAnEdge()
    {
        Game.Boot();
        Game.Go("Start");
        Game.Go("Shop");
        Transform camera = Camera.main.transform;
        float start = camera.position.x;
        for (int i = 0; i < 4; i++)
            Slide("Left");
        List<float> xs = Game.Made<ShopWeapon>().ConvertAll(w => w.transform.position.x);
        xs.Sort();
        // Four Left slides move the camera 12 units, which is 3 per blade.
        Assert.Equal(start - 12, camera.position.x);
        Assert.Contains(camera.position.x, xs);
        // Blades still lie more than 3 units on either side of the camera, so the row was moved to
        // follow it.
        Assert.True(xs[0] < camera.position.x - 3 && xs[9] > camera.position.x + 3);
    }
}
