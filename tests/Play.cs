using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TorteTo;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the example for each test: the engine, saved preferences and the scripts' static state are
/// reset, and what the game prints is captured.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    StringWriter output;

    protected Play() => Restart();

    protected void Restart()
    {
        Engine.Reset();
        MainMenuController.LevelSelect = false;
        StandardPurchasingModule.answerPaid = false;
        typeof(CustomCrossPromo).GetField("promotionalSprites", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Console.SetOut(output = new StringWriter());
    }

    public void Dispose() => Console.SetOut(console);

    protected string Output => output.ToString();

    /// <summary>Plays the commands and returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        var start = output.GetStringBuilder().Length;
        foreach (var command in commands) Host.Do(command);
        return Output.Substring(start);
    }

    protected void Menu() => Host.Start();

    /// <summary>Picks the level in the menu, as a player with these saved values, and waits for it to load.</summary>
    protected void Level(int level, int money = 0, int unlocked = 10)
    {
        PlayerPrefs.SetInt("UnlockedLevel", unlocked);
        PlayerPrefs.SetInt("TotalMoney", money);
        Menu();
        Do("tap Play", "wait 2", "tap Level" + level, "wait 13");
        Assert.Equal(level, GM.CurrentLevel);
    }

    /// <summary>Walks into the level's story point and taps Next through every line.</summary>
    protected void Story()
    {
        Do("go SPoint", "wait 0.5");
        while (Find("DialoguePanel")) Do("wait 0.5", "tap Next");
        Do("wait 0.5");
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static MyGameManager GM => UnityEngine.Object.FindObjectOfType<MyGameManager>();
    protected static GameObject Hero => GM.HERO[1];
    protected static PlayerHealth Health => Hero.GetComponent<PlayerHealth>();
    protected static int Count(string name) => GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == name);
}
