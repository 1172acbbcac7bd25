// The start: does the host's part. It puts each scene's objects in place as the scene held them, runs
// the engine stand-in's frame loop, and takes typed commands (taps, clicks, keys) one a line on stdin.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static T Put<T>(GameObject go) where T : Component => Host.Fill(go.GetComponent<T>() ?? go.AddComponent<T>());
    static T Put<T>(Component at) where T : Component => Put<T>(at.gameObject);
    static T Root<T>(string name) where T : Component => Put<T>(new GameObject(name));

    /// <summary>Registers the scenes' builders: 0 the loading scene, 1 the main scene.</summary>
    public static void Register()
    {
        Host.Scenes[0] = () => { Root<LoadManager>("LoadManager"); Contral(); };
        Host.Scenes[1] = MainScene;
    }

    /// <summary>Both scenes hold a GameContral; the loading scene's lives on into the main scene (its duplicate
    /// there is destroyed), so the cash switch set while loading and its tips carry over.</summary>
    static void Contral() => Root<GameContral>("GameContral").gameType = GameType.Pvp;

    static void MainScene()
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        Contral();
        Root<GARSABEXManager>("GARSABEXManager");
        var ui = Root<UiManager>("UiManager");
        var main = ui.mainUi;
        Put<LuckyBag>(main.LuckyBagPanel);
        Put<FortuneCatPanel>(main.FortuneCatPanel);
        Put<DanRewrdPanelUi>(main.DanRewrdPanel);
        Put<PVPHistoryUi>(main.PVPHistoryPanel);
        Put<EquipPanelUi>(main.SkinPanel);
        main.TxPanel = ui.txPanelUi.gameObject;
        Put<SetPanel>(ui.SetPanel);
        Put<ExitPanelUi>(ui.ExitPanelUi);
        Put<ExitGameUi>(ui.ExitGameUi);
        for (int i = 0; i < 3; i++)
        {
            var slot = main.BoxPanel.Find("Box" + (i + 1));
            Put<TreasureBox>(slot);
            slot.gameObject.AddComponent<Button>();
        }
        Match(ui.gameInfoUi);
        Panels(ui);
        PanelContents(ui);
        Withdraw(ui);
        Extras(ui);
        foreach (var panel in new Component[] { main.LuckyBagPanel, main.FortuneCatPanel, ui.txPanelUi, ui.prepareMatchUi, ui.openBoxRewardUI, ui.gameInfoUi })
            panel.gameObject.SetActive(false);
        foreach (var panel in new[] { main.DanRewrdPanel, main.PVPHistoryPanel, main.SkinPanel, main.RulePanel, ui.SetPanel, ui.ExitPanelUi, ui.ExitGameUi, ui.KnifeSkinPanel })
            panel.SetActive(false);
    }

    // Scene content of the panels, each in its own file beside this one.
    static partial void Panels(UiManager ui);
    static partial void PanelContents(UiManager ui);
    static partial void Withdraw(UiManager ui);
    static partial void Extras(UiManager ui);

    static GameObject Child(Component parent, string name, Vector3 local = default)
    {
        var t = parent.transform.Find(name);
        t.localPosition = local;
        return t.gameObject;
    }

    /// <summary>The match's scene content: the knife, the fruit groups, the bonus wave, the shurikens, the guide.</summary>
    static void Match(Game game)
    {
        var knife = Child(game.KnifeParent.transform, "Knife", new Vector3(0, -2.5f));
        knife.tag = "Knife";
        knife.AddComponent<SpriteRenderer>();
        knife.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 1);
        Put<KnifeScript>(knife);
        Put<TrignometricMovement>(knife);
        // Groups: a row of three, a column of three on the knife's centre line, and a column of two beside one.
        var groups = new[]
        {
            new[] { new Vector3(-1.5f, 1), new Vector3(0, 1), new Vector3(1.5f, 1) },
            new[] { new Vector3(0, -0.5f), new Vector3(0, 0.7f), new Vector3(0, 1.9f) },
            new[] { new Vector3(-1, 0), new Vector3(-1, 1.2f), new Vector3(1, 0.6f) },
        };
        for (int g = 0; g < groups.Length; g++)
        {
            var group = Child(game.gm.FruitStorage, "Fruits" + g);
            for (int i = 0; i < groups[g].Length; i++) Fruit(group.transform, "Fruit" + i, groups[g][i]);
            Put<FruitGenerator>(group).Pos = groups[g];
            group.SetActive(false);
        }
        var bonus = Resources.Load<GameObject>("Prefab/NewFruit");
        var wave = Put<NewFruit>(bonus);
        var piece = Resources.Load<GameObject>("Prefab/Fruit");
        Fruit(piece.transform, null, Vector3.zero);
        piece.GetComponent<Rigidbody2D>().mass = 100;
        wave.Prefabs.Add(piece);
        wave.InsPos1.localPosition = new Vector3(-4, 0);
        wave.InsPos2.localPosition = new Vector3(4, 0);
        game.gm.NewFruit = bonus;
        for (int i = 1; i <= 2; i++)
        {
            var star = Child(game.shurikenParent, "shuriken" + i, new Vector3(i == 1 ? -1.2f : 1.2f, -2.5f));
            star.tag = "Knife";
            star.AddComponent<SpriteRenderer>();
            star.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            Put<KnifeScript>(star);
            Child(game.shurikenParent, "shurikenAni" + i).SetActive(false);
        }
        // The combo text sits in its own box, which the match shows and hides.
        var combo = Child(game, "LjBox");
        game.LjText.transform.SetParent(combo.transform, false);
        combo.SetActive(false);
        // The end panel's buttons sit inside it.
        game.PvpReturnBtn.transform.SetParent(game.PVPOver, false);
        game.PvpReceiveExtraBtn.transform.SetParent(game.PVPOver, false);
        foreach (var step in new[] { game.guideStep2, game.guideStep3, game.guideStep4 })
        {
            step.transform.Find("NextBtn").gameObject.AddComponent<Button>().onClick.AddListener(game.OnGuideClickNext);
            step.SetActive(false);
        }
    }

    /// <summary>A fruit: hinged, cut by the knife's trigger; children 0 a splash, 1 and 2 the halves, 3 the score pop-up, then Splash2.</summary>
    static void Fruit(Transform parent, string name, Vector3 local)
    {
        var f = name == null ? parent.gameObject : Child(parent, name, local);
        f.AddComponent<HingeJoint2D>();
        f.AddComponent<Rigidbody2D>();
        f.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        Put<FruitBlastScript>(f);
        Child(f.transform, "Splash").SetActive(false);
        foreach (var half in new[] { "Half1", "Half2" })
        {
            var h = Child(f.transform, half);
            h.AddComponent<Rigidbody2D>().gravityScale = 0;
            h.AddComponent<BoxCollider2D>();
            Put<FruitCutted>(h);
            h.SetActive(false);
        }
        var score = Child(f.transform, "Score");
        Child(score.transform, "Text").AddComponent<Text>();
        score.SetActive(false);
        var splash = Child(f.transform, "Splash2");
        for (int i = 0; i < 3; i++) { var s = Child(splash.transform, "Splash" + i); s.AddComponent<SpriteRenderer>(); s.SetActive(false); }
        Put<Splash>(splash);
        splash.SetActive(false);
    }
}

public static class Commands
{
    /// <summary>Carries out one typed command; false once the run should end.</summary>
    public static bool Run(string line, Action<string> print)
    {
        var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
        switch (parts[0])
        {
            case "click":
                var b = Find<Button>(parts, print);
                if (b == null) break;
                if (!b.interactable) { print("not interactable: " + parts[1]); break; }
                b.onClick.Invoke();
                Host.Frame();
                break;
            case "toggle":
                var t = Find<Toggle>(parts, print);
                if (t == null) break;
                t.isOn = parts.Length > 2 && parts[2] == "on";
                Host.Frame();
                break;
            case "select":
                var d = Find<Dropdown>(parts, print);
                if (d != null) { d.value = int.Parse(parts[2]); Host.Frame(); }
                break;
            case "type":
                var f = Find<InputField>(parts, print);
                if (f != null) { f.text = parts.Length > 2 ? parts[2] : ""; f.onEndEdit.Invoke(f.text); Host.Frame(); }
                break;
            case "tap": Host.Tap(); Host.Frame(); break;
            case "key": Host.Key(Enum.Parse<KeyCode>(parts[1])); Host.Frame(); break;
            case "wait": Host.Run(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture)); break;
            case "show": Show(parts.Length > 1 ? parts[1] : null, print); break;
            case "quit": return false;
            default: print("unknown command: " + parts[0]); break;
        }
        return !Host.QuitRequested;
    }

    /// <summary>The active component at the command's path; the pending Starts run first, as before the frame's input.</summary>
    static T Find<T>(string[] parts, Action<string> print) where T : Component
    {
        Host.StartPending();
        var go = parts.Length > 1 ? Host.Lookup(parts[1]) : null;
        var c = go != null && go.activeInHierarchy ? go.GetComponents<T>().FirstOrDefault() : null;
        if (c == null) print("no active " + typeof(T).Name + " at " + (parts.Length > 1 ? parts[1] : "?"));
        return c;
    }

    /// <summary>Prints the active Texts, Buttons, Toggles, Sliders and part-filled Images under a path (all roots when none is given).</summary>
    public static void Show(string path, Action<string> print)
    {
        var roots = path == null ? Host.Roots : new[] { Host.Lookup(path) }.Where(g => g != null);
        foreach (var root in roots)
            Walk(root.transform, path == null ? root.name : path, print);
    }

    static void Walk(Transform t, string path, Action<string> print)
    {
        if (!t.gameObject.activeInHierarchy) return;
        foreach (var c in t.gameObject.GetComponents<Component>())
        {
            if (c is Text text && text.text != "") print(path + ": " + text.text);
            else if (c is Button btn) print(path + ": [button" + (btn.interactable ? "" : ", off") + "]");
            else if (c is Toggle tg) print(path + ": [toggle " + (tg.isOn ? "on" : "off") + "]");
            else if (c is Slider sl) print(path + ": [slider " + sl.value.ToString("0.##") + "]");
            else if (c is Image img && img.fillAmount < 1) print(path + ": [fill " + img.fillAmount.ToString("0.##") + "]");
        }
        foreach (Transform ch in t) Walk(ch, path + "/" + ch.name, print);
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        int scene = 1, seed = Environment.TickCount;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--seed") seed = int.Parse(args[++i]);
            else scene = int.Parse(args[i]);
        }
        Start(scene, seed);
        Host.Run(1);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            if (!Commands.Run(line, Console.WriteLine)) break;
        if (scene == 0) Host.Run(10);
        return 0;
    }

    /// <summary>Starts a run at a scene. The main scene begins where the loading scene leaves off once
    /// the signature check has passed: the resources loaded, then scene 1 loaded.</summary>
    public static void Start(int scene, int seed, Action setup = null)
    {
        Scenes.Register();
        Host.Start(scene, seed, () =>
        {
            setup?.Invoke();
            if (scene == 1) ResourcesLoad.LoadResources();
        });
    }
}
