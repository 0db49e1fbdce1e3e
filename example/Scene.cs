// The start's scene, built in code as a scene file would hold it: objects, their components and
// serialized fields, the prefabs and the desks registered for Resources. No game rule is here.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;

public static class Scene
{
    private static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent, false);
        made.transform.localPosition = new Vector3(x, y);
        return made;
    }

    /// <summary>Adds a component and sets its serialized fields, given as name, value pairs.</summary>
    private static T Add<T>(GameObject to, params object[] fields) where T : Component
    {
        T component = to.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            Field(typeof(T), (string)fields[i]).SetValue(component, fields[i + 1]);
        return component;
    }

    public static FieldInfo Field(Type type, string name) =>
        type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? Field(type.BaseType, name);

    /// <summary>A device with its collider, score and a blank clip named after it.</summary>
    private static T Device<T>(string name, Transform desk, float x, float y, bool trigger, int score, params object[] fields) where T : Device
    {
        GameObject made = Make(name, desk, x, y);
        made.AddComponent<BoxCollider2D>().isTrigger = trigger;
        T device = Add<T>(made, fields);
        Field(typeof(T), "score").SetValue(device, score);
        made.GetComponent<AudioSource>().clip = new AudioClip { name = name };
        return device;
    }

    private static GameObject Desk(bool rain)
    {
        GameObject desk = Make("Desk");
        Transform at = desk.transform;
        Make("FirePoint", at, 4, -4, "FirePoint");
        foreach (var (tag, x, y) in new[] { ("FliperAL", -2f, -4f), ("FliperAR", 2f, -4f), ("FliperBL", -2f, 4f), ("FliperBR", 2f, 4f) })
            Device<Fliper>(tag, at, x, y, false, 0).gameObject.tag = tag;
        Device<AttackBumper>("AttackBumper", at, -1, 0, false, 100, "toPunch", true);
        Device<BuncyBaffle>("BuncyBaffle", at, 1, 0, false, 50);
        AccelerationBand band = Device<AccelerationBand>("AccelerationBand", at, 0, 1, true, 30);
        Field(typeof(AccelerationBand), "light").SetValue(band, Make("Light", band.transform).transform);
        Device<AccArea>("AccArea", at, -3, 1, true, 20);
        Device<AccAreaGai>("AccAreaGai", at, -3, 2, true, 20);
        Device<Launcher>("Launcher", at, 4, -3, true, 20);
        Device<HoleLauncher>("HoleLauncher", at, 3, 2, true, 0);
        Device<HoleLauncherGai>("HoleLauncherGai", at, 3, 1, true, 40);
        Device<GravityWell>("GravityWell", at, 0, 2, true, 0);
        Device<IndicatorLight>("IndicatorLight", at, 0, -1, true, 0).gameObject.AddComponent<Light2D>().enabled = false;
        CentralBaffle central = Device<CentralBaffle>("CentralBaffle", at, 0, 3, false, 0);
        Device<CentralBaffleTrigger>("CentralBaffleTrigger", at, 0, -2, true, 10, "_trigge", central);
        LauncherBaffle gate = Device<LauncherBaffle>("LauncherBaffle", at, 4, 0, false, 0);
        Device<LauncherBaffleTrigger>("LauncherBaffleTrigger", at, 4, -1, true, 0, "_trigge", gate);
        Device<BuffCreater>("BuffCreater", at, -1, 3, true, 10);
        Device<BreakField>("BreakFieldA", at, 0, -5, true, 100, "playerTag", "PlayerA");
        Device<BreakField>("BreakFieldB", at, 0, 5, true, 100, "playerTag", "PlayerB");
        if (rain)
            Add<BallRain>(Make("BallRain", at), "_posArray", new[] { -3f, 3f }, "_xClamp", new Vector2(-3, 3),
                "_forceClamp", new Vector2(300, 600), "repeatTime", 2f);
        return desk;
    }

    public static void Build()
    {
        Camera camera = Add<Camera>(Make("Main Camera", tag: "MainCamera"));
        camera.transform.localPosition = new Vector3(0, 0, -10);
        foreach (string player in new[] { "PlayerA", "PlayerB" })
        {
            GameObject made = Make(player, tag: player);
            Add<Player>(made, "_scoreText", made.AddComponent<Text>());
        }

        GameObject ball = Make("Ball", tag: "Ball");
        ball.AddComponent<BoxCollider2D>();
        Add<Ball>(ball, "rb", ball.AddComponent<Rigidbody2D>());
        Host.Prefab(ball);
        var buffs = new List<GameObject>();
        foreach (GameObject buff in new[] { Device<Buff_MoreBall>("Buff_MoreBall", null, 0, 0, true, 0).gameObject,
            Device<Buff_Strong>("Buff_Strong", null, 0, 0, true, 0).gameObject, Device<FxxkFriend>("FxxkFriend", null, 0, 0, true, 0).gameObject })
        {
            Host.Prefab(buff);
            buffs.Add(buff);
        }
        GameObject popup = Make("PopupText");
        popup.AddComponent<TextMesh>();
        Host.Prefab(popup);
        Host.Prefab(Desk(false), "NormalModeDesk", "MatchModeDesk", "PayModeDesk");
        Host.Prefab(Desk(true), "InfiniteModeDesk");

        Add<GameManager>(Make("GameManager"), "ballPrefabList", new List<GameObject> { ball }, "buffPrefabList", buffs);
        GameObject ui = Make("UIManager");
        var panels = new Dictionary<string, GameObject>();
        foreach (string panel in new[] { "TitlePanel", "GamePanel", "OptionPanel", "AboutPanel", "PausePanel", "ModePanel" })
        {
            panels[panel] = Make(panel, ui.transform);
            panels[panel].SetActive(panel == "TitlePanel");
        }
        var credits = new GameObject("Credits");
        credits.AddComponent<RectTransform>().sizeDelta = new Vector2(0, 600);
        credits.transform.SetParent(panels["AboutPanel"].transform, false);
        credits.AddComponent<CreditsMove>();
        Add<UIManager>(ui, "_titlePanel", panels["TitlePanel"], "_gamePanel", panels["GamePanel"], "_optionPanel", panels["OptionPanel"],
            "_aboutPanel", panels["AboutPanel"], "_pausePanel", panels["PausePanel"], "_modePanel", panels["ModePanel"],
            "_colorList", new[] { new Color(1, 0, 0), new Color(1, 1, 0), new Color(0, 1, 1) }, "_popupText", popup);
        Add<DeskController>(Make("DeskController"), "enable", true, "_camera", camera,
            "angle", 10f, "cameraSizeMulti", 9f);
        Add<InputManager>(Make("InputManager"));
        GameObject sound = Make("SoundManager");
        Add<SoundManager>(sound, "_musicSource", Make("MusicSource", sound.transform).AddComponent<AudioSource>(),
            "_effectsSource", Make("EffectsSource", sound.transform).AddComponent<AudioSource>());
        Add<DebugManager>(Make("DebugManager"));
        GameObject searchLight = Make("SearchLight", Make("LightManager").transform);
        searchLight.AddComponent<Light2D>();
        Add<LightManager>(searchLight.transform.parent.gameObject, "SearchLight", searchLight);
        Make("FPSDisplay").AddComponent<FPSDisplay>();
    }
}
