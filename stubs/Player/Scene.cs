// Stand-in of the game's Unity scene and prefabs: builds the objects the scripts look up, in their start
// states, and registers the prefabs and blank sounds they load. Places are in canvas pixels from the centre.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public static class Scene
{
    public static readonly string[] Badges = { "Circlesx10", "Circlesx100", "Circlesx1000", "Bossx1", "Bossx10", "Bossx50", "Scorex1000", "Scorex10000", "Scorex50000" };

    /// <summary>Loads the scene as a fresh start of the player would: static fields of the scripts at their defaults.</summary>
    public static void Load(int seed, string prefsPath)
    {
        Engine.Reset();
        // Static fields that are neither const nor readonly are set to zero or null rather than to
        // their initializers, unlike a fresh Unity player, which runs each class's static
        // initializers; readonly statics are skipped and so keep their values from the first load.
        foreach (FieldInfo field in typeof(GameManager).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Random.InitState(seed);
        PlayerPrefs.Path = prefsPath;

        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        GameManager game = camera.AddComponent<GameManager>();
        new GameObject("MusicSound").AddComponent<AudioSource>();
        new GameObject("EffectsSound").AddComponent<AudioSource>();
        var spawners = new GameObject("Spawners");
        spawners.AddComponent<SpawnCirclesManager>();
        spawners.AddComponent<SpawnBonusMalusManager>();
        var canvas = new GameObject("Canvas");
        canvas.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        canvas.transform.sizeDelta = new Vector2(800, 600);

        Node("CirclesContainer", canvas);
        Node("BonusContainer", canvas);
        Node("ScoreNotifierContainer", canvas);
        Node("GameInfo", Panel("GUIStats", canvas, false, -280, 240)).AddComponent<Text>();
        GameObject delay = Panel("GUIClickDelay", canvas, false, 280, 260);
        Node("MaxClickDelayPoint", delay).AddComponent<Slider>();
        Node("Fill", Node("DelayClickInternalFrame", delay)).AddComponent<Image>();
        Node("Fill", Node("TimeDestroyInternalFrame", Panel("GUIBoss", canvas, false, 280, 220))).AddComponent<Image>().fillAmount = 0;
        GameObject slots = Node("BonusSlotsContainer", canvas, -370, 0);
        for (int i = 1; i <= 5; i++)
        {
            GameObject clear = Node("ClearSlot" + i, slots, 0, 120 - 60 * (i - 1), 20, 20);
            clear.AddComponent<Image>().color = new Color(1, 1, 1, 0);
            clear.AddComponent<ClearBonusSlotsManager>();
            Trigger(clear).Add(EventTriggerType.PointerClick, clear, "ClearSlot");
            Node("ClearSlotIcon", clear, 0, 0, 20, 20).AddComponent<Image>();
            Node("Slot" + i, clear, 45, 0, 40, 40);
        }
        GameObject gameOver = Panel("ExternalFrameGameOver", canvas, false, 0, 0);
        gameOver.GetComponent<Animator>().HidePosition = new Vector2(0, -700);
        gameOver.GetComponent<Animator>().SetState(false);
        Node("FinalScores", gameOver, 0, 60).AddComponent<Text>();
        Button("ReturnToMenu", gameOver, 0, -60).Add(EventTriggerType.PointerClick, camera, "BeforeReturnToMenu", false);
        Panel("Logo", canvas, true, 0, 220);
        Node("NotificationsText", Panel("NotificationsBorder", canvas, false, 0, -270)).AddComponent<Text>();

        GameObject menu = Panel("PauseMenu", canvas, true, 0, 0, 800, 600);
        menu.GetComponent<Animator>().HidePosition = new Vector2(0, -700);
        MenuButton(menu, "NewGame", "ArcadeMode", 150);
        MenuButton(menu, "NewBossRush", "BossRush", 100);
        foreach ((string name, float x, float y) in new[] { ("GamePausedText", 0f, 250f), ("MaxScores", -250f, -200f), ("InfoDevelopment", 250f, -200f) })
            Node(name, menu, x, y).AddComponent<Text>();
        GameObject leave = Node("PauseReturnToMenu", Node("PauseReturnToMenuExternalFrame", menu, 0, 50), 0, 0, 200, 40);
        leave.AddComponent<PauseManager>();
        Hover(leave).Add(EventTriggerType.PointerClick, camera, "ShowGameOver", true);
        Node("Fill", leave).AddComponent<Image>().fillAmount = 0;
        Setting(menu, "MusicSetting", "MusicSlider", -20);
        Setting(menu, "EffectsSetting", "EffectsSlider", -60);
        for (int i = 0; i < Badges.Length; i++) Node(Badges[i], menu, -240 + 60 * i, -120, 40, 40).AddComponent<Image>();
        Trigger(Node("BGM1", menu, -100, -260, 120, 30)).Add(EventTriggerType.PointerClick, camera, "BGM1");
        Trigger(Node("BGM", menu, 100, -260, 120, 30)).Add(EventTriggerType.PointerClick, camera, "BGM2");
        // Each public GameObject field of GameManager gets the first active canvas object with the
        // same name, in place of the references Unity would load from the saved scene; if no
        // active object has that name, First throws and the load stops.
        foreach (FieldInfo field in typeof(GameManager).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            field.SetValue(game, canvas.GetComponentsInChildren(typeof(Transform)).First(t => t.name == field.Name).gameObject);

        RegisterPrefabs();
    }

    static void RegisterPrefabs()
    {
        var notifier = new GameObject("Notifier");
        notifier.transform.sizeDelta = new Vector2(120, 30);
        notifier.AddComponent<Text>();
        notifier.AddComponent<NotifierManager>();
        Resources.Register("Prefabs/Notifier", notifier);
        var circle = new GameObject("Circle");
        Circle(circle, 30);
        Resources.Register("Prefabs/CircleTypes/Circle", circle);
        for (int n = 1; n <= 3; n++)
        {
            var group = new GameObject("SuperCircle");
            group.transform.sizeDelta = new Vector2(140, 140);
            group.AddComponent<Image>();
            group.AddComponent<SuperCircleManager>();
            for (int k = 0; k <= n; k++) Circle(Around("Circle" + k, group, k, n + 1, 45), 30);
            Resources.Register("Prefabs/CircleTypes/SuperCircle" + n, group);
        }
        for (int n = 1; n <= 4; n++)
        {
            var boss = new GameObject("Boss");
            boss.AddComponent<BossManager>();
            for (int k = 0; k <= n; k++)
            {
                GameObject part = Around("Circle" + k, boss, k, n + 1, 80);
                part.transform.sizeDelta = new Vector2(30, 30);
                part.AddComponent<Image>();
                part.AddComponent<CircleManager>();
                Hover(part);
            }
            Resources.Register("Prefabs/Boss/Boss" + n, boss);
        }
        foreach (string kind in new[] { "BonusIncrementReducingCircles", "BonusIncrementLifeCircles", "BonusTimeBreak", "BonusDome" })
        {
            var bonus = new GameObject(kind);
            bonus.transform.sizeDelta = new Vector2(40, 40);
            bonus.AddComponent<Image>();
            bonus.AddComponent<BonusManager>().OriginalPrefabName = kind;
            Hover(bonus).Add(EventTriggerType.PointerClick, bonus, "BonusClicked");
            Resources.Register("Prefabs/Bonus-Malus/" + kind, bonus);
        }
        var dome = new GameObject("Dome");
        dome.AddComponent<Image>();
        dome.AddComponent<DomeManager>();
        for (int i = 1; i <= 3; i++) Node("SelectionCircle" + i, dome).AddComponent<Image>();
        Resources.Register("Prefabs/Bonus-Malus/SceneObjects/Dome", dome);
        var inflates = new GameObject("Inflates");
        for (int i = -1; i <= 1; i++)
        {
            GameObject inflate = Node("Inflate", inflates, -655, 120 * i, 60, 60);
            inflate.AddComponent<Image>();
            inflate.AddComponent<InflateManager>();
        }
        Resources.Register("Prefabs/Bonus-Malus/SceneObjects/Inflates", inflates);
        var warning = new GameObject("WarningMessage");
        warning.AddComponent<WarningManager>();
        Node("BackFrame1", warning, 0, 0, 800, 120).AddComponent<Image>();
        Node("BackFrame2", warning, 0, 0, 800, 120).AddComponent<Image>();
        Node("Text", warning).AddComponent<Text>();
        Resources.Register("Prefabs/WarningMessage", warning);
        foreach (string clip in new[] { "Origin", "Windfall" }.Concat(new[] { "ReduceCircle", "MissedCircle", "PauseOn", "PauseOff", "Click", "Bonus", "Inflate", "Notification" }.Select(e => "Effects/" + e)))
            Resources.Register("Sounds/" + clip, new AudioClip());
    }

    static GameObject Node(string name, GameObject parent, float x = 0, float y = 0, float width = 0, float height = 0)
    {
        var node = new GameObject(name);
        node.transform.SetParent(parent.transform, false);
        node.transform.anchoredPosition = new Vector2(x, y);
        node.transform.sizeDelta = new Vector2(width, height);
        return node;
    }

    static GameObject Around(string name, GameObject parent, int index, int count, float radius)
    {
        double angle = 2 * Math.PI * index / count;
        return Node(name, parent, (float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
    }

    static GameObject Panel(string name, GameObject parent, bool shown, float x, float y, float width = 0, float height = 0)
    {
        GameObject panel = Node(name, parent, x, y, width, height);
        Animator animator = panel.AddComponent<Animator>();
        animator.Shown = shown;
        animator.ShowPosition = new Vector2(x, y);
        return panel;
    }

    static EventTrigger Trigger(GameObject g) => g.GetComponent<EventTrigger>() ?? g.AddComponent<EventTrigger>();

    static EventTrigger Hover(GameObject g) =>
        Trigger(g).Add(EventTriggerType.PointerEnter, g, "MouseEnter").Add(EventTriggerType.PointerExit, g, "MouseExit");

    static EventTrigger Button(string name, GameObject parent, float x, float y)
    {
        GameObject button = Node(name, parent, x, y, 200, 40);
        button.AddComponent<Text>();
        return Trigger(button);
    }

    static void Circle(GameObject circle, float size)
    {
        circle.transform.sizeDelta = new Vector2(size, size);
        circle.AddComponent<Image>();
        circle.AddComponent<CircleManager>();
        Hover(circle);
        Node("TimeRemainingProgressbar", circle).AddComponent<Image>();
        Node("TimeRemainingText", circle).AddComponent<Text>();
    }

    static void MenuButton(GameObject menu, string name, string label, float y)
    {
        GameObject button = Node(name, menu, 0, y);
        GameObject mask = Node("Mask", button);
        mask.AddComponent<Image>().fillAmount = 0;
        mask.AddComponent<Mask>();
        mask.SetActive(false);
        Node("Hover", Node("FrameButtonInt", Node("FrameButtonExt", button))).AddComponent<Image>().fillAmount = 0;
        EventTrigger trigger = Button(label, button, 0, 0);
        trigger.gameObject.AddComponent<PauseManager>();
        Hover(trigger.gameObject).Add(EventTriggerType.PointerClick, trigger.gameObject, "NewGame");
    }

    static void Setting(GameObject menu, string name, string slider, float y)
    {
        GameObject setting = Node(name, menu, 0, y);
        Node("Name", setting, -150, 0).AddComponent<Text>();
        GameObject bar = Node(slider, setting, 50, 0, 200, 20);
        Slider control = bar.AddComponent<Slider>();
        control.maxValue = 100;
        control.value = 100;
        control.Calls.Add((bar, slider, 0));
        bar.AddComponent<SettingsManager>();
    }
}
