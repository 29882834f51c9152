// The start: does the engine's part that the scene files would do. It gives the build list, builds
// each scene's objects when it loads, and runs frames of 0.02 s in real time with the typed keys.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static ChangeScene menu;

    // Gives the engine the build list and the scene builder, and asks for scene 0.
    public static void Open()
    {
        Engine.BuildList = new[] { "Menu", "Gameplay1", "Gameplay2", "Gameplay3" };
        Engine.Builder = Build;
        SceneManager.LoadScene(0);
    }

    public static void Main()
    {
        Open();
        var typed = new ConcurrentQueue<char>();
        new Thread(() => { for (int c; (c = Console.Read()) >= 0;) typed.Enqueue((char)c); }) { IsBackground = true }.Start();
        while (!Application.isQuitting)
        {
            Frame(typed.TryDequeue(out var c) ? c : '\n');
            Thread.Sleep(20);
        }
    }

    /// <summary>
    /// One frame: in the menu a digit presses the button for that scene and q presses Quit; w, a, s
    /// and d in either case become the frame's key.
    /// </summary>
    public static void Frame(char typed)
    {
        if (SceneManager.GetActiveScene().name == "Menu")
        {
            if (char.IsDigit(typed))
                menu.MoveToScene(typed - '0');
            if (typed == 'q')
                menu.Exit();
        }
        int move = "wasd".IndexOf(char.ToLower(typed));
        Engine.Step(0.02f, move < 0 ? null : (KeyCode)move);
    }

    static void Build(string scene)
    {
        if (scene == "Menu")
        {
            menu = new GameObject("Menu").AddComponent<ChangeScene>();
            return;
        }
        var ai = new GameObject("AI") { tag = "AI" }.AddComponent<AICode>();
        ai.anim = ai.gameObject.AddComponent<Animator>();
        var player = new GameObject("Player") { tag = "Player" }.AddComponent<PlayerScript>();
        player.anim = player.gameObject.AddComponent<Animator>();
        var game = new GameObject("GameManager").AddComponent<GameManager>();
        game.rectTransform = new GameObject("TimerBar").AddComponent<RectTransform>();
        game.CopyText = new GameObject("CopyText");
        game.Mask = Hidden("Mask");
        game.WinText = Hidden("WinText");
        game.LoseText = Hidden("LoseText");
        var cheer = new GameObject("Cheer").AddComponent<AudioSource>();
        typeof(GameManager).GetField("audiodata", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, cheer);
    }

    static GameObject Hidden(string name) => new GameObject(name) { activeSelf = false };
}
