// The start: does the host's part, what the Unity player and the scene file would do. It builds
// scene 0, runs Awake and Start, then reads one button press a line ("Component.Method [arguments]")
// and runs a frame after each, until the end of input or the quit.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Start();
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Press(line);
    }

    /// <summary>Loads scene 0, as the player does at start-up.</summary>
    public static void Start()
    {
        Player.Scenes[0] = BuildMenu;
        Player.Load(0);
    }

    /// <summary>Scene 0 as its scene file holds it.</summary>
    static void BuildMenu()
    {
        GameObject adManager = new GameObject("AdManager");
        Set(adManager.AddComponent<AdScript>(), "TestAD", true, "app_ID", "ca-app-pub-3940256099942544~3347511713",
            "Unity_AD_ID", "1234567");
        adManager.AddComponent<donotdestroyonload>();
        Mainmenu mainMenu = new GameObject("MainMenu").AddComponent<Mainmenu>();
        GameObject exitPanel = new GameObject("ExitPanel"), levelPanel = new GameObject("LevelPanel");
        exitPanel.SetActive(false);
        levelPanel.SetActive(false);
        Set(mainMenu, "exitpanel", exitPanel, "levelSelectionPanel", levelPanel,
            "moreGames_android", "https://play.google.com/store/apps/developer?id=Example",
            "rateUs_android", "market://details?id=com.example.game");
        LevelsManager levels = new GameObject("LevelsManager").AddComponent<LevelsManager>();
        for (int i = 2; i <= 10; i++)
        {
            Button button = new GameObject("Level" + i).AddComponent<Button>();
            button.interactable = false;
            Set(levels, "b" + i, button);
        }
    }

    /// <summary>Sets Inspector values by field name, private ones included, as Unity does.</summary>
    static void Set(object target, params object[] namesAndValues)
    {
        for (int i = 0; i < namesAndValues.Length; i += 2)
            target.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(target, namesAndValues[i + 1]);
    }

    /// <summary>
    /// One button press: calls the public method on the scene's first such component (or the
    /// public static method) with the arguments converted, then runs a frame.
    /// </summary>
    public static void Press(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string[] names = words.FirstOrDefault()?.Split('.') ?? new string[0];
        Type type = new[] { typeof(AdScript).Assembly, typeof(Player).Assembly }.SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => names.Length == 2 && t.Name == names[0]);
        MethodInfo method = type?.GetMethods().FirstOrDefault(m => m.Name == names[1] && m.GetParameters().Length == words.Length - 1);
        object target = method == null || method.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type);
        if (method == null || (target == null && !method.IsStatic))
            Console.WriteLine("Error: no " + line + " in this scene");
        else
        {
            try
            {
                method.Invoke(target, method.GetParameters().Select((p, i) => Convert(words[i + 1], p.ParameterType)).ToArray());
            }
            catch (Exception e)
            {
                Exception error = e.InnerException ?? e;
                Console.WriteLine("Error: " + error.GetType().Name + ": " + error.Message);
            }
        }
        Player.Frame();
    }

    /// <summary>A name of an enum value or of a static field (AdSize.Banner), else a plain value.</summary>
    static object Convert(string text, Type type) =>
        type.IsEnum ? Enum.Parse(type, text)
        : typeof(IConvertible).IsAssignableFrom(type) ? System.Convert.ChangeType(text, type)
        : type.GetField(text, BindingFlags.Public | BindingFlags.Static).GetValue(null);
}
