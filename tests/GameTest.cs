using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts an empty world with its own save folder and loads the scenes through example/
// as the program does.
public abstract class GameTest : IDisposable
{
    protected readonly string SaveDir = Directory.CreateTempSubdirectory("saves").FullName;
    protected readonly XmlParsing_Script Parser = new XmlParsing_Script();

    protected GameTest() => Fresh();

    protected void Fresh()
    {
        Engine.Reset();
        // The audio managers' singletons outlive their objects otherwise.
        foreach (Type Singleton in new[] { typeof(BgmAudioManager_Script), typeof(EffectAudioManager_Script) })
            Singleton.GetField("Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Application.persistentDataPath = SaveDir;
        Program.Setup();
    }

    public void Dispose() => Directory.Delete(SaveDir, true);

    protected static void Run(params string[] lines)
    {
        foreach (string Line in lines) Program.Run(Line);
    }

    protected static T Find<T>() where T : Component => (T)UnityEngine.Object.FindObjectOfType(typeof(T));

    protected void StartLobby()
    {
        Application.LoadLevel("Only_Lobby_Scene");
        Run("wait 0.1");
    }

    protected void SaveVal(int coin, int score, int firstTime)
    {
        Parser.Save_UserValData(new UserValData { Coin = coin, Score = score, LastUseShip = 1, FirstTime = firstTime });
    }

    // Runs frames until the condition holds, a minute at the most.
    protected static void Until(Func<bool> condition)
    {
        for (int Frame = 0; Frame < 3600 && !condition(); Frame++) Engine.Frame();
        Assert.True(condition());
    }

    // Through the title and the lobby's go button; returns once the countdown is over.
    protected void StartRound()
    {
        StartLobby();
        Run("press LobbyManager_Script.TouchStart", "wait 0.5", "press LobbyManager_Script.InGameGoBtn", "wait 3.5");
    }
}
