// The host's part of the scenes: "Loading" and "Main" built in code, as the Unity editor would hold them.
using System.Collections.Generic;
using System.Reflection;
using Com.LuisPedroFonseca.ProCamera2D;
using DoozyUI;
using DynamicLight2D;
using Ez.Pooly;
using I2.Loc;
using MirzaBeig.ParticleSystems;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public static class Scenes
{
    /// <summary>
    /// Must run before SceneManager.LoadScene asks for "Loading", because these entries map each
    /// scene name to the method that builds its objects.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["Loading"] = LoadingScene;
        Engine.Scenes["Main"] = MainScene;
    }

    private static void LoadingScene()
    {
        GameObject config = Make("Config");
        config.AddComponent<Config>();
        config.AddComponent<CloudSave>();
        config.AddComponent<Services>();
        GameObject loading = Make("Loading");
        LoadingShip ship = loading.AddComponent<LoadingShip>();
        loading.AddComponent<CloudSave>();
        // Ship and speed are private fields of LoadingShip, hence Set; the Ship object is made as
        // a child of Loading.
        Set(ship, "Ship", Make("Ship", loading.transform));
        Set(ship, "speed", 90f);
    }

    private static void MainScene()
    {
        // The spawners, lane points and despawn zone below are children of the camera, so they
        // keep their offsets from it as ProCamera2D moves it.
        GameObject camera = Make("Main Camera", null, 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<ProCamera2D>();
        string[] lanes = { "LeftPoint", "CenterPoint", "RightPoint" };
        // Lane i sits at x = 2i - 2, which gives -2, 0 and 2 for left, center and right; in each
        // lane meteors spawn at local y 10, items at 12, and the lane point sits at -4.
        for (int i = 0; i < 3; i++)
        {
            GameObject meteors = Make("MeteorSpawn", camera.transform, 2 * i - 2, 10, "Spawn");
            MeteorSpawn meteorSpawn = meteors.AddComponent<MeteorSpawn>();
            meteorSpawn.MinTIme = 2;
            meteorSpawn.MaxTime = 4;
            Set(meteorSpawn, "Meteors", new List<Transform>());
            // Each spawner gets one UITrigger for Play and one for Dead, so
            // UIManager.SendGameEvent("Play") sends the message Play to it.
            Triggers(meteors, "Play", "Dead");
            GameObject items = Make("ItemSpawn", camera.transform, 2 * i - 2, 12, "ItemSpawn");
            ItemSpawn itemSpawn = items.AddComponent<ItemSpawn>();
            itemSpawn.MinTIme = 3;
            itemSpawn.MaxTime = 6;
            Set(itemSpawn, "Items", new List<Transform>());
            Triggers(items, "Play", "Dead");
            GameObject point = Make(lanes[i], camera.transform, 2 * i - 2, -4, lanes[i]);
            // Position takes the lane index 0, 1 or 2, and a thin trigger box 0.2 wide and 8 tall
            // marks the lane.
            point.AddComponent<PointEvent>().Position = i;
            Box(point, 0.2f, 8, true);
        }
        // The despawn trigger is 10 wide at local y -15, so it reaches from x -5 to 5, spans all
        // three lanes and lies below every spawn point.
        GameObject despawn = Make("Despawn", camera.transform, 0, -15);
        despawn.AddComponent<Despawn>();
        Box(despawn, 10, 1, true);

        Pooly pool = Make("Pooly", null, 0, 0, "Pooly").AddComponent<Pooly>();
        // Each prefab starts inactive at the scene root, is registered with the pool under its
        // category, and is returned so the caller can add its components.
        GameObject Prefab(string name, string category, string tag)
        {
            GameObject prefab = Make(name, null, 0, 0, tag);
            prefab.SetActive(false);
            pool.items.Add(new Pooly.Item { category = category, prefab = prefab.transform });
            return prefab;
        }
        // The weapon prefab is made before the ships because each ship's private Weapon field
        // takes its transform.
        GameObject shot = Prefab("Weapon01", "Weapons", "Untagged");
        WeaponController weapon = shot.AddComponent<WeaponController>();
        weapon.Speed = 12;
        weapon.starsMod = 1;
        Box(shot, 0.3f, 0.6f, true);
        foreach (string name in new[] { "Ship01", "Ship02" })
        {
            // Both ships carry the tag Ship that Program.Screen searches for, share the same
            // speeds and weapon, and listen for the Swipe_Left and Swipe_Right game events.
            GameObject ship = Prefab(name, "Ships", "Ship");
            ShipController controller = ship.AddComponent<ShipController>();
            controller.Speed = 10;
            controller.SpeedUP = 3;
            Set(controller, "Weapon", shot.transform);
            Set(controller, "WeaponSpawns", new Transform[0]);
            Box(ship, 1, 1, false);
            Triggers(ship, "Swipe_Left", "Swipe_Right");
            GameObject events = Make("Events", ship.transform);
            events.AddComponent<ShipEvents>();
            Box(events, 1, 1, false);
        }
        GameObject meteor = Prefab("Meteor01", "Meteors", "Meteor");
        Box(meteor, 1, 1, false);
        // The MeteorController sits on a Sprite child rather than on the pooled meteor, and its
        // velocity range of 30 to 90 goes into private fields.
        MeteorController sprite = Make("Sprite", meteor.transform).AddComponent<MeteorController>();
        Set(sprite, "MinVel", 30f);
        Set(sprite, "MaxVel", 90f);
        foreach (string name in new[] { "ItemShield", "ItemStar", "ItemWeapon" })
        {
            GameObject item = Prefab(name, "Items", name);
            item.AddComponent<ItemController>();
            Box(item, 0.6f, 0.6f, true);
        }
        foreach (string name in new[] { "ExplosionShip", "ExplosionMeteor", "ShieldFX", "StarFX", "WeaponFX", "VelFX" })
        {
            GameObject effect = Prefab(name, "FX", "Untagged");
            effect.AddComponent<ParticleDespawn>();
            Make("Particles", effect.transform).AddComponent<ParticleSystem>();
        }

        // The tutorial panels start inactive; UIElement.Show in DoozyUI activates them.
        UIElement tutorialSwipe = Make("TutorialSwipe").AddComponent<UIElement>();
        tutorialSwipe.gameObject.SetActive(false);
        UIElement tutorialItems = Make("TutorialItems").AddComponent<UIElement>();
        tutorialItems.gameObject.SetActive(false);
        GameObject global = Make("GlobalController");
        GlobalController controllerOfRound = global.AddComponent<GlobalController>();
        controllerOfRound.TutorialSwipe = tutorialSwipe;
        controllerOfRound.TutorialItems = tutorialItems;
        controllerOfRound.PauseImg = Make("Pause").AddComponent<Image>();
        // GlobalController's public fields are assigned directly, while the pool goes into a
        // private field.
        Set(controllerOfRound, "Pool", pool);
        Triggers(global, "Dead", "Star");

        GameObject menu = Make("MainMenu");
        menu.AddComponent<UIElement>();
        GameObject background = Make("BG", menu.transform);
        background.AddComponent<Image>().color.a = 0;
        background.AddComponent<BGController>();
        GameObject version = Make("Version", menu.transform);
        version.AddComponent<TextMeshProUGUI>();
        version.AddComponent<ShowVersion>();
        // Two shop entries are made: Ship01 titled Scout for 0 and Ship02 titled Falcon for 30;
        // ItemName is what the buy command matches, and each entry gets the five child objects
        // named below.
        foreach ((string ship, string title, int cost) in new[] { ("Ship01", "Scout", 0), ("Ship02", "Falcon", 30) })
        {
            GameObject entry = Make("Shop " + ship, menu.transform);
            ItemShop shop = entry.AddComponent<ItemShop>();
            shop.ItemType = "Ship";
            shop.ItemName = ship;
            shop.ShipItemName = title;
            shop.ItemCost = cost;
            Make("StarIMG", entry.transform);
            Make("StarsTXT", entry.transform).AddComponent<TextMeshProUGUI>();
            Make("ShipTitle", entry.transform).AddComponent<TextMeshProUGUI>();
            Make("BGSelected", entry.transform);
            Make("BGBuy", entry.transform);
        }
        foreach (string language in new[] { "English", "French", "Spanish" })
        {
            GameObject button = Make("Lang " + language, menu.transform);
            // Language is the name that the lang command matches, such as French.
            button.AddComponent<LangSelect>().Language = language;
            button.AddComponent<Image>();
        }
        Make("Languages", menu.transform).AddComponent<Example_ChangeLanguage>();
        GameObject playerColor = Make("Player Color", menu.transform);
        playerColor.AddComponent<TextMeshProUGUI>();
        Localize localize = playerColor.AddComponent<Localize>();
        localize.Term = "PlayerColor";
        // The term PlayerColor is localized on this text, and the callback comes from a
        // CallbackNotification on the same object.
        localize.LocalizeCallBack = playerColor.AddComponent<CallbackNotification>().OnModifyLocalization;

        // The inner Make builds the HUD parent at the scene root; only its child holds the Image.
        GameObject health = Make("HealthFull", Make("UIE - HUD_Health").transform);
        health.AddComponent<Image>();
        health.AddComponent<HW_Sync>();
        Triggers(health, "Hit", "Shield");
        GameObject charge = Make("WeaponFull", Make("UIE - HUD_Weapon").transform);
        // The weapon gauge starts empty, at fill 0, and listens for the Weapon and FireWeapon
        // events.
        charge.AddComponent<Image>().fillAmount = 0;
        charge.AddComponent<HW_Sync>();
        Triggers(charge, "Weapon", "FireWeapon");
        GameObject velocity = Make("UIE - Velocity");
        Make("VelFXSpawn", velocity.transform);
        Make("Value", velocity.transform).AddComponent<TextMeshProUGUI>();
        GameObject stars = Make("Stars", Make("UIE - Stars").transform);
        stars.AddComponent<TextMeshProUGUI>();
        stars.AddComponent<StarsSync>();
        Make("burst", Make("StarsBG", null, 0, 0, "StarsBgFX").transform).AddComponent<ParticleSystem>().loop = true;
        Make("ObjectsSpawn").AddComponent<ObjectsSpawn>();
        GameObject light = Make("Light");
        light.AddComponent<DynamicLight>();
        MoveLight move = light.AddComponent<MoveLight>();
        move.MaxIntensity = 1;
        move.Duration = 2;
        move.Delay = 4;
        move.ToCoord = 6;
    }

    /// <summary>
    /// Without a parent the object goes to the scene root; x and y are local to the parent, z is
    /// always 0, and the tag defaults to Untagged.
    /// </summary>
    private static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    /// <summary>
    /// A box with isTrigger set reports overlaps instead of blocking; ships, their Events children
    /// and meteors get solid boxes, while shots, items, lane points and the despawn zone get
    /// trigger boxes.
    /// </summary>
    private static void Box(GameObject owner, float width, float height, bool trigger)
    {
        Collider2D box = owner.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    /// <summary>
    /// One UITrigger per event lets a single object answer several game events.
    /// </summary>
    private static void Triggers(GameObject owner, params string[] gameEvents)
    {
        foreach (string gameEvent in gameEvents)
            owner.AddComponent<UITrigger>().gameEvent = gameEvent;
    }

    /// <summary>
    /// Sets a serialized private field, as the editor's inspector does.
    /// </summary>
    private static void Set(object component, string field, object value)
    {
        // Only private instance fields are found; a misspelled name or a public field makes
        // GetField return null, and SetValue then throws a NullReferenceException.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }
}
