/*
 * The start: a console host that does the engine's part and no more. It builds the objects that
 * the game's scene load would create, wires their fields as the inspector does, activates the
 * scene and runs frames, then reads commands from standard input, one a line:
 *   click NAME                       press the button on object NAME, if it is visible
 *   call NAME-or-CLASS METHOD [ARGS] call a method of that object's components or of that class
 *   wait SECONDS                     run frames for that much simulated time
 *   show                             print the visible Texts and Sliders
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Program
{
    /// <summary>
    /// Input ends when ReadLine gives null, which ends the loop. By then the Scene constructor has
    /// already woken every active component and run one frame, so the first command meets
    /// components whose Start has already run.
    /// </summary>
    public static void Main()
    {
        Scene scene = new Scene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            scene.Run(line);
        }
    }
}

public class Scene
{
    /// <summary>
    /// Root is the parent of every object the constructor builds, so activating it wakes the whole
    /// active tree at once, and Show walks the visible UI from here.
    /// </summary>
    public readonly GameObject Root;
    /// <summary>
    /// Keyed by object name, and Make adds each new object here. The index suffixes keep the names
    /// unique, so no entry replaces another. Root is stored under its own name, "Scene".
    /// </summary>
    public readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();

    public Scene()
    {
        Root = new GameObject("Scene");
        // Root stays inactive while its fields are wired. The stub's Attach only enables a
        // component on an object active in the hierarchy, so no Awake or OnEnable runs before all
        // the references below are set.
        Root.SetActive(false);
        Objects[Root.name] = Root;

        // The scene-wide controllers all sit on Root. The ones shown with an Instence field set it
        // in Awake, so those singletons only exist after Root is activated.
        ControllerDayTask controller = Root.AddComponent<ControllerDayTask>();
        UI_GameController gameController = Root.AddComponent<UI_GameController>();
        gameController.m_AllCoinText = Add<Text>("CoinText", Root);
        gameController.m_DownCoinText = Add<Text>("DownCoinText", Root);
        VoiceContorller voice = Root.AddComponent<VoiceContorller>();
        voice.m_AudioSource = Root.AddComponent<AudioSource>();
        voice.m_DianjiClip = new AudioClip { name = "dianji" };
        voice.m_CoinFlyClip = new AudioClip { name = "coinfly" };
        Root.AddComponent<UmengAnalytics>();
        Root.AddComponent<AdmobModeCeShi>();
        InterstitialAdTest interstitialFB = Root.AddComponent<InterstitialAdTest>();
        RewardedVideoAdTest rewardedFB = Root.AddComponent<RewardedVideoAdTest>();
        UI_GoogleADShow google = Root.AddComponent<UI_GoogleADShow>();
        google.m_ReLoadInterstitialFBAds = interstitialFB;
        UI_UnityAds unityAds = Root.AddComponent<UI_UnityAds>();
        unityAds.DeBugText = Add<Text>("DebugText", Root);
        // HintPanel starts hidden, while NoVideo, NoInter and NoInterToOffLine are created active
        // under it. They become visible only when HintPanel itself is shown.
        unityAds.HintPanel = Make("HintPanel", Root, false);
        unityAds.NoVideo = Make("NoVideo", unityAds.HintPanel);
        unityAds.NoInter = Make("NoInter", unityAds.HintPanel);
        unityAds.NoInterToOffLine = Make("NoInterToOffLine", unityAds.HintPanel);
        unityAds.m_ReLoadRewardedFBAds = rewardedFB;
        unityAds.m_ReLoadInterstitialFBAds = interstitialFB;

        // A single reward popup, hidden at start, is shared by the three daily items and the
        // achievement slot.
        GameObject popup = Make("TaskAward", Root, false);
        GotTaskAward gotTaskAward = popup.AddComponent<GotTaskAward>();
        gotTaskAward.m_GotButton = Add<Button>("GotButton", popup);
        gotTaskAward.m_GotPanelBtn = Add<Button>("GotPanelButton", popup);
        gotTaskAward.m_currentCoinText = Add<Text>("AwardCoinText", popup);

        // The task panel starts hidden, and its children stay asleep until ControllerDayTask's
        // open button shows it.
        GameObject panel = Make("DayTaskPanel", Root, false);
        controller.m_DayTaskPanel = panel;
        controller.m_OpenButton = Add<Button>("OpenTaskButton", Root);
        controller.m_ReturnButton = Add<Button>("ReturnButton", panel);
        // All three items get this same header object as m_DayTaskText.
        GameObject header = Make("DayTaskText", panel);
        header.AddComponent<Text>().text = "Daily tasks";
        Text allCoinText = Add<Text>("AllCoinText", panel);
        // One item per index 0 to 2, matching the three ids that ControllerDayTask.DayTaskIdList
        // holds.
        for (int i = 0; i < 3; i++)
        {
            DayTaskItem item = Make("DayTask" + i, panel).AddComponent<DayTaskItem>();
            item.dayTaskIndex = i;
            item.m_DayTaskText = header;
            item.m_AllCoinText = allCoinText;
            item.m_TaskPanel = panel.transform;
            item.m_GotTaskAward = gotTaskAward;
            item.m_AddCoinPanel = popup;
            item.m_TastDirctionText = Add<Text>("Direction" + i, item.gameObject);
            item.m_awardCoinText = Add<Text>("Award" + i, item.gameObject);
            item.m_CoinHuiText = Add<Text>("AwardGrey" + i, item.gameObject);
            item.m_Slider = Add<Slider>("Slider" + i, item.gameObject);
            item.m_SliderText = Add<Text>("SliderText" + i, item.gameObject);
            item.m_NotFinishImageObj = Make("NotFinish" + i, item.gameObject);
            item.m_CanGetImageObj = Make("CanGet" + i, item.gameObject);
            // The draw button is a child of CanGet. "click Draw0" therefore reports it as not
            // visible unless CanGet0 and its parents are active.
            item.m_DrawButton = Add<Button>("Draw" + i, item.m_CanGetImageObj);
            item.m_CoinAnimator = Add<Animator>("Coin" + i, item.gameObject);
            item.m_CoinAnimator.gameObject.SetActive(false);
        }

        AchiveTaskItem achive = Make("AchiveTask", Root).AddComponent<AchiveTaskItem>();
        achive.m_GotTaskAward = gotTaskAward;
        achive.m_DrawButton = Add<Button>("AchiveDraw", achive.gameObject);

        // Activation wakes the tree parent first: each component of Root in the order added gets
        // Awake and then OnEnable, then each active child does the same. Hidden subtrees such as
        // the task panel, the popup and HintPanel stay asleep. Tick(0) then runs one frame of no
        // time, in which each enabled component gets Start and then Update.
        Root.SetActive(true);
        Engine.Tick(0);
    }

    /// <summary>
    /// A new object is active by itself, but under an inactive parent it sleeps until that parent
    /// is shown. With active false it stays hidden even then.
    /// </summary>
    GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.SetActive(active);
        Objects[name] = go;
        return go;
    }

    /// <summary>
    /// Creates a child object with the given name that carries a single new T, and returns that
    /// component. Its object is registered in Objects under that name.
    /// </summary>
    T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>Runs one command line, then one frame.</summary>
    public void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped without an echo and without a frame.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        Console.WriteLine("> " + line.Trim());
        GameObject go;
        // A click needs exactly two words and a registered name. Anything else, such as an unknown
        // name, ends in the "unknown command" branch.
        if (words[0] == "click" && words.Length == 2 && Objects.TryGetValue(words[1], out go))
        {
            if (go.activeInHierarchy)
            {
                go.GetComponent<Button>().onClick.Invoke();
            }
            else
            {
                Console.WriteLine(words[1] + " is not visible");
            }
        }
        else if (words[0] == "call" && words.Length >= 3)
        {
            Call(words[1], words[2], words.Skip(3).ToArray());
        }
        else if (words[0] == "wait" && words.Length == 2)
        {
            // Parsed with the invariant culture, so "wait 1.5" always means 1500 ms, which runs 75
            // frames of 20 ms.
            Engine.Tick(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else if (words[0] == "show")
        {
            Show(Root.transform, "");
        }
        else
        {
            Console.WriteLine("unknown command: " + line);
        }
        // Every command that gets past the skip check ends with one frame of no time, so Update
        // sees its effects before the next line is read.
        Engine.Tick(0);
    }

    /// <summary>
    /// A registered object name selects that object's components in the order they were added.
    /// Otherwise the name is looked up as a type in the game assembly, which selects every
    /// registered component of exactly that type and then the type itself for static methods.
    /// </summary>
    void Call(string target, string method, string[] args)
    {
        GameObject go;
        List<object> owners = new List<object>();
        if (Objects.TryGetValue(target, out go))
        {
            owners.AddRange(go.GetComponents<Component>());
        }
        else
        {
            Type type = typeof(DayTaskItem).Assembly.GetType(target);
            if (type != null)
            {
                owners.AddRange(Objects.Values.SelectMany(o => o.GetComponents<Component>()).Where(c => c.GetType() == type));
                owners.Add(type);
            }
        }
        foreach (object owner in owners)
        {
            Type type = owner as Type ?? owner.GetType();
            // DeclaredOnly skips inherited methods. A match needs the same name and argument
            // count, and must be an instance method for a component or a static one for the type.
            // For example, "call PlayerAccountDB get_GetAllCoin" finds the static property getter.
            MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
                .FirstOrDefault(mi => mi.Name == method && mi.GetParameters().Length == args.Length && mi.IsStatic == owner is Type);
            if (m != null)
            {
                // Each word is converted to its parameter's type: an enum by member name, anything
                // else through Convert with the invariant culture. For example, "call
                // PlayerAccountDB SetAllCoin 500" passes the long 500.
                object[] values = m.GetParameters().Select((p, i) => p.ParameterType.IsEnum
                    ? Enum.Parse(p.ParameterType, args[i])
                    : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                object result = m.Invoke(owner is Type ? null : owner, values);
                if (m.ReturnType != typeof(void))
                {
                    Console.WriteLine("= " + result);
                }
                // Only the first owner with a matching method runs, so two components with the
                // same method on one object never both fire.
                return;
            }
        }
        Console.WriteLine("no method " + method + " with " + args.Length + " arguments on " + target);
    }

    /// <summary>
    /// Walks depth first and skips an inactive subtree whole. A Text wins over a Slider on the same
    /// object. Multi-line text is trimmed at the end and joined with " | ", and a slider value of
    /// 0.333 prints as "0.33".
    /// </summary>
    void Show(Transform t, string indent)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        Text text = t.gameObject.GetComponent<Text>();
        Slider slider = t.gameObject.GetComponent<Slider>();
        if (text != null)
        {
            Console.WriteLine(indent + t.name + ": " + text.text.TrimEnd().Replace("\n", " | "));
        }
        else if (slider != null)
        {
            Console.WriteLine(indent + t.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
        }
        else
        {
            Console.WriteLine(indent + t.name);
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), indent + "  ");
        }
    }
}
