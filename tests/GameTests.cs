/*
 * Drives the game through Program.Frame as the console loop would, and checks the lines the stub
 * engine prints. Each test redirects console output into its own StringWriter, loads a scene, then
 * feeds one typed character per 0.02 s frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class: the engine is static, so no two tests may run at once.
public class GameTests
{
    readonly StringWriter screen = new();

    public GameTests() => Console.SetOut(screen);

    string[] Lines => screen.ToString().Split(Environment.NewLine);

    void Load(int scene)
    {
        // Open asks for scene 0, and the LoadScene after it replaces that request, so the single
        // frame builds only the chosen scene.
        Program.Open();
        SceneManager.LoadScene(scene);
        Program.Frame('\n');
    }

    void Play(double seconds, string typed = "")
    {
        // Each typed character takes one frame, then seconds times 50 idle frames follow, so
        // Play(0.1, "7q2") runs 3 + 5 frames.
        foreach (char c in typed + new string('\n', (int)(seconds * 50)))
            Program.Frame(c);
    }

    string ComputerDance() =>
        string.Concat(Lines.Where(l => l.StartsWith("AI CurrentInput ")).Select(l => "wasd"[l[^1] - '1']));

    [Fact]
    public void MenuLoadsAScene_RefusesAMissingOne_AndQuits()
    {
        Load(0);
        // 7 is past the four-scene build list and is only logged; q sets isQuitting, which Frame
        // never checks, so 2 still loads Gameplay2.
        Play(0.1, "7q2");
        Assert.True(Application.isQuitting);
        Assert.Equal("Gameplay2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ComputerMovesStayIn1To4AndNeverRepeat()
    {
        Load(1);
        var ai = GameObject.FindWithTag("AI").GetComponent<AICode>();
        var moves = Enumerable.Range(0, 1000).Select(_ => { ai.InputSelect(); return ai.currentInput; }).ToList();
        Assert.Equal(new[] { 1, 2, 3, 4 }, moves.Distinct().Order());
        Assert.All(moves.Zip(moves.Skip(1)), pair => Assert.NotEqual(pair.First, pair.Second));
    }

    [Fact]
    public void KeysBecomeMoves_ARepeatIgnored_FourAtMost()
    {
        Load(1);
        Play(0.1, "wWASdw");
        Assert.Equal(new[] { 1, 2, 3, 4 }, GameObject.FindWithTag("Player").GetComponent<PlayerScript>().playerInputs);
        Assert.Contains("Player CurrentInput 4", Lines);
    }

    [Theory]
    [InlineData(1, "Gameplay2")]
    [InlineData(3, "Menu")]
    public void CopiedDanceWinsAndLoadsTheNextScene(int level, string next)
    {
        Load(level);
        Play(3);
        Play(7, ComputerDance());
        Assert.Contains("Cheer plays", Lines);
        Assert.Contains("Scene " + next, Lines);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void NoOrWrongCopyLosesAndLandsInMenu(bool copyBackwards)
    {
        Load(1);
        Play(3);
        Play(7, copyBackwards ? string.Concat(ComputerDance().Reverse()) : "");
        Assert.Contains("LoseText shown", Lines);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TimerBarIsFullThenThreeQuartersASecondLater()
    {
        Load(1);
        Play(1.1);
        Assert.Equal(new[] { "TimerBar scale 1", "TimerBar scale 0.75" }, Lines.Where(l => l.StartsWith("TimerBar")));
    }
}
