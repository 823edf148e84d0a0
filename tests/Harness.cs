using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// Engine and game state are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as example/ does, from a clean slate, and reads what it printed.
public abstract class GameTest : IDisposable
{
    static List<(FieldInfo field, object value)> initial;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(output);
        Restart();
    }

    // A new start of the game: statics, engine and saved preferences as at the first start.
    protected static void Restart()
    {
        RestoreStatics();
        Engine.Reset();
        Scenes.Register();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Empty(Engine.Errors);
    }

    // Every static field of the game and the stand-ins goes back to its value at the first test's start.
    static void RestoreStatics()
    {
        if (initial == null)
        {
            initial = new List<(FieldInfo, object)>();
            foreach (Type type in new[] { typeof(GameManager), typeof(Engine) }.SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.IsGenericTypeDefinition))
            {
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsInitOnly && !f.IsLiteral))
                {
                    initial.Add((f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null)));
                }
            }
        }
        foreach (var (field, value) in initial) field.SetValue(null, value is Array a ? a.Clone() : value);
    }

    protected string Output => output.ToString();

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    // Runs frames until the condition holds, for at most the given game time.
    protected static void RunUntil(Func<bool> condition, float seconds = 30)
    {
        for (int i = 0; i < seconds / Engine.Step && !condition(); i++) Engine.Frame();
        Assert.True(condition(), "condition not reached in " + seconds + " s");
    }

    protected static void ToMenu()
    {
        Engine.LoadFirstScene();
        RunUntil(() => Engine.ActiveSceneName == "MenuScene", 10);
        Engine.Run(1);
    }

    // Menu with the welcome bonus taken, as on every later visit.
    protected static void ToMenuClaimed()
    {
        ToMenu();
        Find<MenuHandler>().Claim_WelcomeBonus();
        Engine.Run(1);
    }

    protected static void ToLevel(int level, int gun = 1)
    {
        StaticVariables.my_gunSelected = gun;
        ToMenuClaimed();
        PlayerPrefs.SetInt(StaticVariables.prefs_Lvls, Math.Max(level, PlayerPrefs.GetInt(StaticVariables.prefs_Lvls)));
        Find<LevelSelectionManager>().LevelSelected(level);
        RunUntil(() => Engine.ActiveSceneName == "GameScene", 10);
        Engine.Run(0.5f);
    }

    protected static void Play(int level)
    {
        ToLevel(level);
        Find<GameManager>().ShowChallengesGo_M();
        Engine.Run(0.5f);
    }

    protected static void Shoot(int times)
    {
        for (int i = 0; i < times; i++)
        {
            Find<GameManager>().Shoot_Now();
            Engine.Run(0.2f);
        }
    }

    protected static int Coins => PlayerPrefs.GetInt(StaticVariables.TotalCoins);
}
