// The example's scenes: what each scene file of the game would hold (the scripts, their
// serialized fields, UI with blank placeholders for art and sound), built on the engine stand-in
// when it loads that scene. Tests load these scenes too.
using System;
using System.Collections.Generic;
using System.Reflection;
using EZCameraShake;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// One step of game time is a sixtieth of a second; Wait, Touch and Boot advance the host in
    /// steps of this size.
    /// </summary>
    public const float Frame = 1 / 60f;
    /// <summary>
    /// The order of these names gives each scene its build index, and it matches SceneState: Title
    /// is 0 and Shop is 5. LoadingScene comes last, at 6.
    /// </summary>
    public static readonly string[] BuildList = { "Title", "SelectScene", "Game1", "Game2", "Game3", "Shop", "LoadingScene" };
    /// <summary>
    /// BuildTitle makes one Sound per name, in this order, and the screen report lists the playing
    /// sounds by these names.
    /// </summary>
    public static readonly string[] SoundNames = { "BackGround", "Button", "Shoot", "Hit", "NoHit", "CoinParicle" };

    /// <summary>A new start of the game with the progress saved in prefsFile: Title is loaded.</summary>
    public static void Boot(string prefsFile)
    {
        Host.Reset(prefsFile, BuildList);
        // The handler is added after the reset. From then on, every load runs Build with the
        // loaded scene's name, both this first load and any load the game's scripts ask for.
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
        SceneManager.LoadScene(0);
        // A single frame after the load lets the new scene's scripts run once before Boot returns.
        Host.Step(Frame);
    }

    public static void Wait(float seconds)
    {
        // The loop advances whole frames only. The half-frame margin stops float drift from adding
        // an extra step. For 0.5 s, t after 30 steps is about 0.5, which is not below 0.4917, so
        // exactly 30 steps run. Wait(Frame) runs one step and Wait(0) runs none. The loop also
        // stops as soon as the game asks to quit.
        for (float t = 0; t < seconds - Frame / 2 && !Host.QuitRequested; t += Frame)
            Host.Step(Frame);
    }

    static void Build(string scene)
    {
        // A scene name not listed here loads with nothing built.
        switch (scene)
        {
            case "Title": BuildTitle(); break;
            case "SelectScene": BuildSelect(); break;
            case "Game1": BuildGame(GameMode.Inn); break;
            case "Game2": BuildGame(GameMode.Up); break;
            case "Game3": BuildGame(GameMode.Side); break;
            case "Shop": BuildShop(); break;
            case "LoadingScene": BuildLoading(); break;
        }
    }

    // ----- helpers: what the editor's inspector and canvas do -----

    public static GameObject Obj(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    /// <summary>Sets a [SerializeField] private field, as the inspector does.</summary>
    public static void Set(object target, string field, object value)
    {
        // Reflection only finds a field declared on the object's own type. A misspelt name makes
        // GetField return null and throws at build time, and a value of the wrong type makes
        // SetValue throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    static T Ui<T>(string name, float x, float y, float width, float height, Transform parent = null) where T : Component
    {
        // Creating the object with a RectTransform makes that component its transform, so the cast
        // below holds.
        GameObject go = new GameObject(name, typeof(RectTransform), typeof(T));
        // Layer 5 is Unity's built-in UI layer.
        go.layer = 5;
        go.transform.parent = parent;
        // x and y are screen pixels on the 720 by 1280 screen; for example, 360, 640 is the
        // centre.
        go.transform.position = new Vector3(x, y, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        return go.GetComponent<T>();
    }

    static Text Label(string name, float x, float y, string text = "", Transform parent = null)
    {
        Text label = Ui<Text>(name, x, y, 200, 60, parent);
        label.text = text;
        return label;
    }

    static Button Press(string name, float x, float y, Action onClick, Transform parent = null)
    {
        Image image = Ui<Image>(name, x, y, 140, 80, parent);
        Button button = image.gameObject.AddComponent<Button>();
        // The lambda reads onClick when the click comes, so the action runs then and not while the
        // scene is built.
        button.onClick.AddListener(() => onClick());
        return button;
    }

    static Camera MainCamera(Vector3 position, Transform parent = null)
    {
        // The MainCamera tag is the one Unity's Camera.main looks for.
        GameObject go = Obj("Main Camera", position, parent, "MainCamera");
        Camera camera = go.AddComponent<Camera>();
        camera.backgroundColor = new Color(0.2f, 0.3f, 0.5f, 1);
        return camera;
    }

    // ----- scenes -----

    static void BuildTitle()
    {
        // The managers stay across loads (DontDestroyOnLoad): they are made by the first load only.
        if (UnityEngine.Object.FindObjectOfType(typeof(BM_GameManager)) == null)
        {
            Obj("BM_GameManager", Vector3.zero).AddComponent<BM_GameManager>();
            BM_SoundManager sound = Obj("BM_SoundManager", Vector3.zero).AddComponent<BM_SoundManager>();
            // Each sound gets a blank clip with volume and pitch of 1.
            sound.sounds = Array.ConvertAll(SoundNames, n => new Sound { name = n, clip = new AudioClip(), volum = 1, pitch = 1 });
        }
        // Unlike the managers, a new InputAdsId is made on every load of Title.
        InputAdsId ads = Obj("InputAdsId", Vector3.zero).AddComponent<InputAdsId>();
        Set(ads, "TestAds", true);
        Set(ads, "TestDevice", true);
        MainCamera(new Vector3(0, 0, -10));
        Obj("EventSystem", Vector3.zero).AddComponent<EventSystem>();
        PressTheButton blink = Obj("PressTheButton", Vector3.zero).AddComponent<PressTheButton>();
        blink.Text = Label("PressText", 360, 300, "Press the button");
        SubMenu menu = Obj("SubMenu", Vector3.zero).AddComponent<SubMenu>();
        // The button, centred at 360, 640 with the screen's full size, covers the whole screen.
        Press("Start", 360, 640, () => menu.UseSubButton(1)).GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);
    }

    static void BuildSelect()
    {
        MainCamera(new Vector3(0, 0, -10));
        Obj("EventSystem", Vector3.zero).AddComponent<EventSystem>();
        Title title = Obj("Title", Vector3.zero).AddComponent<Title>();
        // ChangeScene takes 1, 2 and 3 for the three modes, in the order Inn, Up, Side.
        Press("Inn", 360, 900, () => title.ChangeScene(1));
        Press("Up", 360, 750, () => title.ChangeScene(2));
        Press("Side", 360, 600, () => title.ChangeScene(3));
        SubMenu menu = Obj("SubMenu", Vector3.zero).AddComponent<SubMenu>();
        // The same SubMenu numbers appear in other scenes, for example 1 on Title's Start and on
        // the Select buttons, and 3 on Back here and in Shop.
        Press("Back", 80, 1200, () => menu.UseSubButton(3));
        Press("Home", 240, 1200, () => menu.UseSubButton(4));
        Press("Reward", 120, 200, () => menu.UseSubButton(5));
        Press("Shop", 280, 200, () => menu.UseSubButton(6));
        Press("Achievements", 440, 200, () => menu.UseSubButton(7));
        Press("Leaderboard", 600, 200, () => menu.UseSubButton(8));
    }

    static void BuildLoading()
    {
        MainCamera(new Vector3(0, 0, -10));
        LoadingScene loading = Obj("LoadingScene", Vector3.zero).AddComponent<LoadingScene>();
        loading.LoadingGauge = Ui<Slider>("LoadingGauge", 360, 300, 600, 40);
        loading.LoadingGaugeText = Ui<Image>("LoadingFill", 360, 300, 600, 40);
        // The fill starts empty.
        loading.LoadingGaugeText.fillAmount = 0;
    }

    /// <summary>The menu of a game scene: its buttons and the pause popup (PopUpUI).</summary>
    static void GameMenu()
    {
        Obj("EventSystem", Vector3.zero).AddComponent<EventSystem>();
        SubMenu menu = Obj("SubMenu", Vector3.zero).AddComponent<SubMenu>();
        Press("Pause", 640, 1220, () => menu.UseSubButton(2));
        Press("Select", 80, 1220, () => menu.UseSubButton(1));
        PopUpUI popUp = Ui<Image>("PopUp", 360, 640, 600, 800).gameObject.AddComponent<PopUpUI>();
        Transform panel = popUp.transform;
        // The popup image is both SubMenu's PopUp and its own Panel, so the buttons below sit
        // inside the object that is shown and hidden.
        Set(menu, "PopUp", popUp.gameObject);
        Set(popUp, "Panel", popUp.gameObject);
        GameObject soundOff = Ui<Image>("SoundOff", 360, 800, 100, 100, panel).gameObject;
        GameObject privacy = Ui<Text>("PrivacyPolicy", 360, 640, 500, 500, panel).gameObject;
        Set(popUp, "SoundOff", soundOff);
        Set(popUp, "PrivacyPolicy", privacy);
        // The popup buttons pass 1, 2, 4, 5, 6 and 7 to PupUpButton; no button here passes 3.
        Press("Privacy", 200, 400, () => popUp.PupUpButton(1), panel);
        Press("Sound", 520, 400, () => popUp.PupUpButton(2), panel);
        Press("Resume", 200, 550, () => popUp.PupUpButton(4), panel);
        Press("Quit", 520, 550, () => popUp.PupUpButton(5), panel);
        Press("PopShop", 200, 700, () => popUp.PupUpButton(6), panel);
        Press("PopSelect", 520, 700, () => popUp.PupUpButton(7), panel);
        // These are hidden only after every child has been made and every field set. While the
        // popup stays inactive, All and Find skip its buttons, so a press of Resume, for example,
        // finds nothing until Pause has shown the popup.
        soundOff.SetActive(false);
        privacy.SetActive(false);
        popUp.gameObject.SetActive(false);
    }

    static void BuildGame(GameMode mode)
    {
        // The camera rig follows the blade (FollowCamera); the camera under it shakes.
        FollowCamera follow = Obj("CameraRig", Vector3.zero).AddComponent<FollowCamera>();
        follow.mode = mode;
        follow.offset = 2;
        follow.parlaxSpeed = 0.5f;
        follow.backColor = new[] { new Color(0.2f, 0.3f, 0.5f, 1), new Color(0.1f, 0.2f, 0.4f, 1), new Color(0.05f, 0.05f, 0.2f, 1), new Color(0, 0, 0.05f, 1) };
        follow.moon = Obj("Moon", new Vector3(2, 8, 5)).transform;
        // The camera is a child of the rig, so the rig's movement carries it.
        Camera camera = MainCamera(new Vector3(0, 0, -10), follow.transform);
        // CameraShaker records the camera's local position at Awake as its rest point, so shakes
        // move the camera around its place on the rig.
        camera.gameObject.AddComponent<CameraShaker>();

        Text score = Label("Score", 360, 1150, "0");
        Text coin = Label("Coin", 600, 1150);
        GameMenu();

        // The stone sits below the start in Side (y -4) and above it otherwise (y 3); in every
        // mode it is tagged stone.
        Obj("Stone", mode == GameMode.Side ? new Vector3(0, -4, 0) : new Vector3(0, 3, 0), null, "stone").AddComponent<Collider>();
        Obj("Bottom", new Vector3(0, -6, 0), null, "Bottom").AddComponent<Collider>();

        // The gauges: the arrow that a swipe drags and the swinging torque gauge.
        UIGagueArrow arrow = Obj("UIGagueArrow", Vector3.zero).AddComponent<UIGagueArrow>();
        // The gauge's parts start at y -3, the same height as each blade's start.
        arrow.PowerArrow = Obj("PowerArrow", new Vector3(0, -3, 0), arrow.transform);
        arrow.ArrowRot = Obj("ArrowRot", new Vector3(0, -3, 0), arrow.PowerArrow.transform).transform;
        arrow.ArrowPoint = Obj("ArrowPoint", new Vector3(0, -3, 0), arrow.transform).transform;
        // Only the base has a transform here; the second entry is null.
        arrow.GaguePos = new[] { Obj("GagueBase", new Vector3(0, -3, 0), arrow.transform).transform, null };
        arrow.PowerGague = arrow.gameObject.AddComponent<LineRenderer>();
        // Both ends sit at ArrowPoint, so the line starts with zero length.
        arrow.PowerGague.SetPosition(0, arrow.ArrowPoint.position);
        arrow.PowerGague.SetPosition(1, arrow.ArrowPoint.position);
        arrow._mainCamera = camera;
        UIGagueTorque torque = Ui<RectTransform>("Torque", 600, 300, 0, 0).gameObject.AddComponent<UIGagueTorque>();
        torque.TorqueRot = Ui<RectTransform>("TorqueNeedle", 600, 300, 0, 0, torque.transform);
        // The torque gauge starts inactive; CreateItem holds it as torqueObj.
        torque.gameObject.SetActive(false);

        CallParticleCoin coins = Obj("CallParticleCoin", Vector3.zero).AddComponent<CallParticleCoin>();
        GameObject coinPrefab = Obj("ParticleCoin", Vector3.zero);
        coinPrefab.AddComponent<ParticleCoin>()._system = coinPrefab.AddComponent<ParticleSystem>();
        // The template is inactive before it is registered, so it never appears among the live
        // components itself.
        coinPrefab.SetActive(false);
        Host.Prefab(coinPrefab);
        coins.ParticlePrefab = coinPrefab;

        CreateItem create = Obj("CreateItem", Vector3.zero).AddComponent<CreateItem>();
        // Every blade shares the Score and Coin labels made above.
        create.items = Blades(mode, score, coin);
        create.torqueObj = torque.gameObject;
        create.uiGague = arrow;
        create.uiTorque = torque;
        create._camera = follow;
        create._particle = coins;

        // Only Inn gets the fruit shooter; Up and Side get recycled obstacles instead.
        if (mode == GameMode.Inn)
        {
            ShootApple shoot = Obj("ShootApple", new Vector3(4, -2, 0)).AddComponent<ShootApple>();
            shoot.apple = Fruit("apple");
            shoot.kiwi = Fruit("kiwi");
            create.shootFruit = shoot;
        }
        else if (mode == GameMode.Up)
            Obstacles(mode, Pine("leftPine", -1.5f), Pine("rightPine", 1.5f));
        else
        {
            // The wood carries the stone tag, and the y scale stretches it tall.
            GameObject wood = Obj("SideWood", new Vector3(3, -4, 0), null, "stone");
            wood.transform.localScale = new Vector3(1, 11.09116f, 1);
            wood.AddComponent<Collider>();
            wood.AddComponent<SideWoodObj>();
            Host.Prefab(wood);
            Obstacles(mode, wood);
            TreeParllax trees = Obj("TreeParllax", Vector3.zero).AddComponent<TreeParllax>();
            trees.IntervalSize = 10;
            // The five tree layers stand 10 apart, from x -20 to 20, matching IntervalSize.
            Set(trees, "treeLayers", Array.ConvertAll(new[] { -20, -10, 0, 10, 20 }, x => Obj("Tree", new Vector3(x, 0, 8), trees.transform).transform));
            foreach (float y in new[] { 3f, 4.5f })
            {
                // The clouds are children of the camera rig, so they move with the view while
                // drifting between -5 and 5.
                ParallaxCloud cloud = Obj("Cloud", new Vector3(-4, y, 6), follow.transform).AddComponent<ParallaxCloud>();
                cloud.maxSpeed = 2;
                cloud.startPoint = -5;
                cloud.endPoint = 5;
            }
        }
    }

    /// <summary>
    /// Every call builds a new value, and Blades calls this once per blade.
    /// </summary>
    public static Z_AngleRange Angles()
    {
        // Point first: within about 35 degrees of upright on the stone, sideways in the Up woods.
        return new Z_AngleRange { Positive_A = 0.3f, Positive_B = 0, Negative_A = -0.3f, Negative_B = 0, Positive_A_Up = 0.95f, Positive_B_Up = 0.5f, Negative_A_Up = -0.95f, Negative_B_Up = -0.5f };
    }

    /// <summary>The ten blades, each hidden until CreateItem shows the selected one.</summary>
    static GameObject[] Blades(GameMode mode, Text score, Text coin)
    {
        var blades = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Casting 0 to 9 names each blade after its ItemType, from Dagger to Throw_knife;
            // every blade is tagged knife.
            GameObject blade = Obj(((ItemType)i).ToString(), new Vector3(0, -3, 0), null, "knife");
            blade.AddComponent<Collider>();
            Controller_Dagger control = blade.AddComponent<Controller_Dagger>();
            control.rig = blade.AddComponent<Rigidbody>();
            // The body starts kinematic, so physics does not move the blade.
            control.rig.isKinematic = true;
            control.addforce = 2;
            control.hitCover = new[] { Obj("HitCoverL", new Vector3(-0.2f, 0.4f, 0), blade.transform), Obj("HitCoverR", new Vector3(0.2f, 0.4f, 0), blade.transform) };
            // Both hit covers start hidden.
            control.hitCover[0].SetActive(false);
            control.hitCover[1].SetActive(false);
            control.mode = mode;
            control.itemType = (ItemType)i;
            control.CountText = score;
            control.HaveCoin = coin;
            control.particlePos = Obj("ParticlePos", new Vector3(0, -2.5f, 0), blade.transform).transform;
            control.EnablePowerGaguePos = Obj("PowerGaguePos", new Vector3(0, -3.5f, 0), blade.transform).transform;
            Set(control, "z_Angle", Angles());
            // Every blade starts hidden; the active one is the one CreateItem shows.
            blade.SetActive(false);
            blades[i] = blade;
        }
        return blades;
    }

    static GameObject Fruit(string tag)
    {
        GameObject fruit = Obj(tag, Vector3.zero, null, tag);
        fruit.AddComponent<Rigidbody>();
        fruit.AddComponent<Collider>();
        fruit.AddComponent<MeshRenderer>();
        TestFruit test = fruit.AddComponent<TestFruit>();
        // Each fruit gets two children named Half, each with its own Animator.
        test.animators = new[] { Obj("Half", Vector3.zero, fruit.transform).AddComponent<Animator>(), Obj("Half", Vector3.zero, fruit.transform).AddComponent<Animator>() };
        fruit.AddComponent<CheckInvisble>().testFruit = test;
        fruit.SetActive(false);
        Host.Prefab(fruit);
        return fruit;
    }

    /// <summary>A pine on one side, with the wood that a blade sticks in on its inner side.</summary>
    static GameObject Pine(string tag, float x)
    {
        GameObject pine = Obj(tag, new Vector3(x, 0, 0), null, tag);
        pine.AddComponent<Collider>();
        pine.AddComponent<MeshRenderer>();
        pine.AddComponent<UpWoodObj>();
        // The wood sits a third of the way from the pine toward the centre: x -0.5 for the left
        // pine at -1.5. It takes the leftWood or rightWood tag to match its side.
        Obj("Wood", new Vector3(x / 3, 0, 0), pine.transform, tag == "leftPine" ? "leftWood" : "rightWood").AddComponent<Collider>();
        Host.Prefab(pine);
        return pine;
    }

    static void Obstacles(GameMode mode, params GameObject[] prefabs)
    {
        CrashObjects crash = Obj("CrashObjects", Vector3.zero).AddComponent<CrashObjects>();
        crash.mode = mode;
        crash.objs = prefabs;
        // Side hands a wood back only 20 behind the camera: its row is longer than that, so a
        // recycled wood lands ahead of the blade.
        crash.objLength = mode == GameMode.Side ? 10 : 6;
    }

    static void BuildShop()
    {
        // The background goes back to layer 0 (Default) instead of the UI layer that Ui set.
        Ui<Image>("Background", 360, 640, 720, 1280).gameObject.layer = 0;
        Camera camera = MainCamera(new Vector3(0, 0, -10));
        // The blades stand 3 apart and the view is 3.6 wide: a blade is always in view and never
        // three, so a release snaps to the nearer one, and a press of Left or Right reaches the next.
        camera.orthographicSize = 3.2f;
        Obj("EventSystem", Vector3.zero).AddComponent<EventSystem>();
        ShopCameraMove move = camera.gameObject.AddComponent<ShopCameraMove>();
        // Clicking Buy here does nothing.
        move.buyButton = Press("Buy", 360, 200, () => { });
        move.BlockButton = Ui<Image>("BlockButton", 360, 200, 140, 80).gameObject;
        move._text = Label("Price", 360, 300);
        move._haveCoin = Label("Coins", 600, 1200);
        // The steps of -3 and 3 equal Interval_Length, the spacing between the shop's blades.
        Press("Left", 80, 640, () => move.PassButton(-3));
        Press("Right", 640, 640, () => move.PassButton(3));
        Press("Use", 360, 100, () => move.UseThisItem());
        SubMenu menu = Obj("SubMenu", Vector3.zero).AddComponent<SubMenu>();
        Press("Back", 80, 1200, () => menu.UseSubButton(3));
        Press("Select", 240, 1200, () => menu.UseSubButton(1));

        ShopWeaponGroup group = Obj("ShopWeaponGroup", Vector3.zero).AddComponent<ShopWeaponGroup>();
        group.Interval_Length = 3;
        group._weapons = new GameObject[10];
        Material look = new Material(), black = new Material();
        for (int i = 0; i < 10; i++)
        {
            GameObject root = Obj("Shop" + (ItemType)i, Vector3.zero);
            GameObject mesh = Obj("Mesh", Vector3.zero, root.transform);
            ShopWeapon weapon = mesh.AddComponent<ShopWeapon>();
            weapon.mesh = mesh.AddComponent<MeshRenderer>();
            weapon.Position = root.transform;
            // Prices rise by 100 per blade, from 100 for Dagger to 1000 for Throw_knife.
            Set(weapon, "price", 100 * (i + 1));
            Set(weapon, "itemType", (ItemType)i);
            // All ten weapons share the same two materials.
            Set(weapon, "material", look);
            Set(weapon, "black", black);
            Host.Prefab(root);
            group._weapons[i] = root;
        }
    }

    // ----- what the player and physics do -----

    /// <summary>The live, active components of a type in the loaded scenes.</summary>
    public static List<T> All<T>() where T : Component
    {
        var found = new List<T>();
        // The order follows Host.Objects. An object inside an inactive parent is skipped, and an
        // object gives at most one component, the first of type T.
        foreach (GameObject go in Host.Objects())
            if (go.activeInHierarchy && go.GetComponent<T>() != null)
                found.Add(go.GetComponent<T>());
        return found;
    }

    public static T Find<T>(string name) where T : Component
    {
        // The first match by name, or null when nothing active has that name.
        return All<T>().Find(c => c.name == name);
    }

    /// <summary>The blade in play: the active Controller_Dagger's, or the prototype Player's.</summary>
    public static Transform Blade()
    {
        // Find with an always-true test takes the first entry or null. A game scene's active
        // dagger is checked before any Player.
        Controller_Dagger dagger = All<Controller_Dagger>().Find(c => true);
        if (dagger != null)
            return dagger.transform;
        Player player = All<Player>().Find(c => true);
        return player == null ? null : player.transform;
    }

    /// <summary>One frame of the first finger at screen pixels.</summary>
    public static void Touch(TouchPhase phase, float x, float y)
    {
        // Each touch is one phase on one frame, so a swipe takes a touch, then one or more drags,
        // then a release.
        Host.Touch(phase, new Vector2(x, y));
        Host.Step(Frame);
    }

    /// <summary>The blade reaches a trigger (or hits a collider) of the tag, turned first to the
    /// angle when one is given; it returns what is missing, or null once the contact is sent.</summary>
    public static string Contact(bool collision, string tag, float? angle)
    {
        Transform blade = Blade();
        // The blade's own collider is skipped, since the blades carry the knife tag themselves.
        // When several colliders share a tag, the first in object order is used.
        Collider other = All<Collider>().Find(c => c.CompareTag(tag) && c.transform != blade);
        // The blade is reported missing first, ahead of the tag.
        if (blade == null || other == null)
            return blade == null ? "no blade here" : "nothing tagged " + tag + " here";
        if (angle.HasValue)
            blade.rotation = Quaternion.Euler(0, 0, angle.Value);
        if (collision)
            blade.gameObject.SendMessage("OnCollisionEnter", new Collision(other, blade.position));
        else
            blade.gameObject.SendMessage("OnTriggerEnter", other);
        return null;
    }
}
