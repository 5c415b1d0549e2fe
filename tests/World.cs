using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scenes of the example, built and run as the program runs them, with PlayerPrefs in a folder
/// of the tests' own.
/// </summary>
public static class World
{
    static World()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string l_oPrefsFolder = Path.Combine(Path.GetTempPath(), "buildings-tests");
        if (Directory.Exists(l_oPrefsFolder)) Directory.Delete(l_oPrefsFolder, true);
        Environment.SetEnvironmentVariable("BUILDINGS_PREFS_DIR", l_oPrefsFolder);
        Scenes.Register();
    }

    /// <summary>Loads the configurator scene and runs its first frame.</summary>
    public static void Configurator()
    {
        Player.LoadScene(1);
        Player.Step(Player.FixedStep);
    }

    /// <summary>Loads the configurator and goes through PressStart and the starting animation to
    /// the given category.</summary>
    public static void Configurator(EModeCategory a_eModeCategory)
    {
        Configurator();
        ModeManager l_rModeManager = Get<ModeManager>();
        l_rModeManager.PressStart();
        Player.Run(3f);
        l_rModeManager.LaunchModeCategory(a_eModeCategory);
        Player.Step(Player.FixedStep);
    }

    public static void Load(int a_iScene)
    {
        Player.LoadScene(a_iScene);
    }

    public static void Run(float a_fSeconds)
    {
        Player.Run(a_fSeconds);
    }

    public static GameObject Find(string a_oName)
    {
        return Player.AllGameObjects.First(g => g.name == a_oName);
    }

    /// <summary>The component of that type on the object of that name (the type's name by default).</summary>
    public static T Get<T>(string a_oName = null) where T : Component
    {
        return Player.AllGameObjects.Where(g => g.name == (a_oName ?? typeof(T).Name))
            .Select(g => g.GetComponent<T>()).First(c => c != null);
    }

    /// <summary>Presses and releases the button on the object of that name, then runs a frame.</summary>
    public static void Click(string a_oName)
    {
        gkButton l_rButton = Get<gkButton>(a_oName);
        l_rButton.Press();
        l_rButton.Release();
        Player.Step(Player.FixedStep);
    }

    /// <summary>What Debug.Log* printed while the action ran.</summary>
    public static string Log(Action a_oAction)
    {
        TextWriter l_oError = Console.Error;
        StringWriter l_oLog = new StringWriter();
        Console.SetError(l_oLog);
        try { a_oAction(); }
        finally { Console.SetError(l_oError); }
        return l_oLog.ToString();
    }
}
