/*
 * Gives the game's tests a fresh game for every test, runs Player commands and finds objects by
 * scene path. It also holds the checks that the test classes share. Tests in this assembly do not
 * run in parallel, because the engine, PlayerPrefs and the game's static fields are shared by the
 * whole process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game in its splash scene from clean PlayerPrefs in a temporary folder and
/// fresh static game state, and plays it through Player as the example does.
/// </summary>
public abstract class GameTest
{
    protected const string Tabs = "Canvas/DressUp/ScrollHolder/CategoryScrollView/Viewport/Content/";
    protected const string Rows = "Canvas/DressUp/ScrollHolder/SelectionScrollView/Viewport/Content/";

    protected GameTest()
    {
        // A new temporary folder for each test keeps saved prefs from other runs out; setting
        // Folder also drops the cached store.
        PlayerPrefs.Folder = Directory.CreateTempSubdirectory("prefs").FullName;
        Application.dataPath = PlayerPrefs.Folder;
        Restart();
    }

    /// <summary>Quits and starts the game again: only what PlayerPrefs kept stays.</summary>
    protected static void Restart()
    {
        Engine.Reset();
        // Every static field in the game's assembly that is neither const nor readonly is set to
        // null, so the last run's singletons and lists are gone.
        foreach (Type type in typeof(UIData).Assembly.GetTypes().Where(t => !t.Name.StartsWith("<")))
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // For value-type fields, reflection turns null into the type's default value.
                if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, null);
            }
        }
        // These fields are read without being created first, so they get their starting values
        // back after the nulling.
        GlobalVariables.currentOutfit = new Outfit();
        GameBalance.holders = new List<CurrencyHolder>();
        SoundManager.musicOn = SoundManager.soundOn = 1;
        AndroidJavaObject.calls.Clear();
        // A fixed seed makes random choices the same on every run.
        UnityEngine.Random.InitState(7);
        Player.Start();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Player.Execute(command);
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
    protected static GameObject Find(string path) { return Player.Find(path); }
    protected static T Get<T>(string path) { return Find(path).GetComponent<T>(); }
    protected static string TextAt(string path) { return Get<Text>(path).text; }
    protected static bool Active(string path) { return Find(path).activeSelf; }

    protected static T Field<T>(object target, string name)
    {
        // Finds public or private instance fields by name; a wrong name gives null here and the
        // call then throws.
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    /// <summary>Saves the player's name through the home scene's popup.</summary>
    protected static void NamePlayer(string name)
    {
        Do("load HomeScene", "wait 0.5", "type Canvas/PopUps/PopUpEnterYourName/AnimationHolder/Body/NameInput/Text " + name,
            "click Canvas/PopUps/PopUpEnterYourName/AnimationHolder/Body/ButtonOk");
    }

    /// <summary>Opens a dress-up category tab and waits for its list.</summary>
    protected static void OpenTab(string tab)
    {
        Do("click " + Tabs + tab, "wait 0.5");
    }

    protected static void AssertUnlockedRow(string row)
    {
        Assert.False(Active(row + "/LockedVideo"));
        Assert.False(Active(row + "/LockedCoins"));
    }

    protected static void Until(Func<bool> condition)
    {
        // Runs at most 5000 frames, then fails if the condition still does not hold.
        for (int i = 0; i < 5000 && !condition(); i++) Engine.RunFrame(Player.FrameTime);
        Assert.True(condition());
    }

    protected static int Coins { get { return GameBalance.currentCoins; } }
    protected static bool Called(string call) { return AndroidJavaObject.calls.Contains(call); }
    /// <summary>
    /// Reads the Name label of each child of the content object, in child order.
    /// </summary>
    protected static string[] Names(string content) { return Find(content).transform.Cast<Transform>().Select(t => t.Find("Name").GetComponent<Text>().text).ToArray(); }
}
