using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Billing;
using NativeUI;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

// The tests share the engine's static state.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program as the example does, on a first run: the menu scene from the
/// example's own builders, and the player's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> log = new List<string>();
    protected readonly Player player = new Player(TextWriter.Null);

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        // An ad rate fetched today, so that only the test of the remote rate asks the ad server.
        PlayerPrefs.SetString("KM_ADRATE", "70:10:20");
        PlayerPrefs.SetString("LAST_UPDATE_RATE_AT", DateTime.Now.ToString());
        Store.paidForTest.Clear();
        Advertisement.resultForTest = ShowResult.Finished;
        NativeDialog.message = null;
        Screen.width = 640;
        Application.platform = RuntimePlatform.Android;
        Application.logMessageReceived += Collect;
        Scenes.Register();
        Restart();
    }

    /// <summary>A new start of the program with what PlayerPrefs holds.</summary>
    protected void Restart()
    {
        Engine.Reset();
        GlobalManager.isInit = false;
        ConfigManager.allShopItems = null;
        ConfigManager.selItemSliceFX = ConfigManager.selItemChain = ConfigManager.selItemPlate = default(EShopItem);
        ConfigManager.totalCoins = ConfigManager.bestScore = 0;
        ConfigManager.soundVolume = ConfigManager.bgMusicVolume = 0f;
        SceneManager.LoadScene("Menu");
        player.Do("wait 0.5");
    }

    void Collect(string condition, string stackTrace, LogType type) { log.Add(condition); }

    public void Dispose() { Application.logMessageReceived -= Collect; }

    protected static GameObject Obj(string name) { return Engine.Objects(true).First(go => go.name == name); }

    protected static T Find<T>(string name) { return Obj(name).GetComponent<T>(); }

    /// <summary>Seeds Random so that the next Range(0, 100) gives roll.</summary>
    protected static void NextRoll(int roll)
    {
        for (int seed = 0; ; seed++)
        {
            UnityEngine.Random.InitState(seed);
            if (UnityEngine.Random.Range(0, 100) != roll) continue;
            UnityEngine.Random.InitState(seed);
            return;
        }
    }
}
