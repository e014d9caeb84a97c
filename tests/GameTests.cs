/*
 * Drives the game only through Program's commands and checks the returned screens, the captured
 * console output and the stored PlayerPrefs values. The constructor deletes the prefs file,
 * captures the console and calls Program.Start, so each test begins on a fresh menu with no saved
 * best or loss count. Program's fields, GameObject.all, Application, Input and the prefs file are
 * all static or shared, so tests must not run in parallel, which the assembly attribute turns off.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter output = new();

    public GameTests()
    {
        File.Delete("PlayerPrefs.txt");
        Console.SetOut(output);
        Program.Start();
    }

    static string Run(string command) => Program.Run(command);
    /// <summary>
    /// Which of the four throwing places the spawner chose last, numbered 1 to 4 in the order
    /// listed in the first Theory.
    /// </summary>
    static int los => GameObject.Find("ShurikenSpawner").GetComponent<ShurikenSpawner>().los;

    // Dodges the shuriken thrown 1.5 s before, and waits for the next.
    static void Dodge()
    {
        // Places 1 and 4 throw at y 0, so the player crouches; places 2 and 3 throw at -1.15, so
        // the player jumps.
        Run(los is 1 or 4 ? "down" : "up");
        // The swipe takes 2 frames and this wait takes round(88.0) = 88, so the 90 frames, 1.5 s,
        // keep each call one throw later.
        Run("wait 1.4667");
    }

    // Plays, dodges one shuriken and is hit by the next.
    static string Lose()
    {
        Run("play");
        Run("wait 2.1");
        Dodge();
        return Run("wait 2");
    }

    /// <summary>
    /// This box has no Rigidbody2D, so the stub's physics only pairs it with colliders whose object
    /// or parent has a body.
    /// </summary>
    static GameObject Solid(string tag, float x, float y)
    {
        var o = new GameObject(tag) { tag = tag };
        o.transform.position = new Vector3(x, y);
        o.AddComponent<Collider2D>().size = new Vector2(0.3f, 0.1f);
        return o;
    }

    [Fact]
    public void TheMenuShowsTheBest()
    {
        PlayerPrefs.SetInt("BestScore", 5);
        Assert.StartsWith("\"High Score 5\" | \"High Score  5\" | menu |", Run("wait 0.1"));
    }

    [Theory, InlineData(8), InlineData(9)]
    public void PlayThrowsAShurikenAfter1_5sAtOneOfFourPlaces(int best)
    {
        PlayerPrefs.SetInt("BestScore", best);
        // With a best of 9 the swipe hint is not shown, so the player line follows the score label
        // directly.
        Assert.StartsWith(best < 9 ? "\"0\" | \"Swipe up" : "\"0\" | player", Run("play"));
        // Play's frame plus 87 more makes 88 frames with no shuriken; the 3 frames of the next
        // wait pass 90, i.e. 1.5 s.
        Assert.DoesNotContain("Shuriken", Run("wait 1.45"));
        var screen = Run("wait 0.05");
        Assert.Contains(new[] { "L (-4.0, 0.00)", "L (-4.0, -1.15)", "R (4.0, -1.15)", "R (4.0, 0.00)" }[los - 1], screen);
    }

    [Fact]
    public void SwipesJumpAndCrouchFromTheGroundOnly()
    {
        Run("down");
        Assert.Contains("player Fly", Run("up"));
        Run("wait 0.6");
        Assert.Contains("player Fly", Run("up"));
        Assert.Contains("player Fly", Run("down"));
        Assert.Contains("player Idle y=-1.95", Run("wait 0.8"));
        Assert.Contains("player Crouch y=-1.95", Run("down"));
        Assert.Contains("player Crouch", Run("wait 0.5"));
        Assert.Contains("player Idle", Run("wait 0.05"));
    }

    [Fact]
    public void DodgedShurikensScoreWithThePointSound()
    {
        Run("play");
        Run("wait 2.1");
        for (int i = 0; i < 8; i++) Dodge();
        Assert.StartsWith("\"8\" |", Run("wait 0.7"));
        Assert.Contains("sound: point", output.ToString());
    }

    [Fact]
    public void AHitEndsTheRun()
    {
        Assert.Matches(@"^""1"" \| ""Best Score: 1"" \| ""1"" \|.* lose window \| player Fly y=-[3-9]\.\d\d$", Lose());
        Assert.Contains("sound: lose\nthe phone vibrates", output.ToString());
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("Dies"), PlayerPrefs.GetInt("BestScore")));
        Assert.DoesNotContain("Shuriken", Run("wait 3"));
        PlayerPrefs.SetInt("BestScore", 2);
        Run("tap");
        Lose();
        // A run scoring 1 leaves the stored best of 2 unchanged.
        Assert.Equal(2, PlayerPrefs.GetInt("BestScore"));
    }

    [Theory, InlineData("tap"), InlineData("esc")]
    public void OnTheLoseWindowATapOrEscapeStartsAgain(string command)
    {
        Lose();
        Assert.StartsWith("\"High Score 1\" | \"High Score  1\" | menu |", Run(command));
        Assert.Equal(0, GameMenager.Points);
        Assert.False(Application.quit);
    }

    [Theory, InlineData("esc"), InlineData("exit")]
    public void EscapeOnTheMenuOrExitQuits(string command)
    {
        Run(command);
        Assert.True(Application.quit);
    }

    [Fact]
    public void AnAdvertFollowsTheSeventhLoss()
    {
        // Two more losses make seven: the first shows no advert, the second shows one and resets
        // the count to 0.
        PlayerPrefs.SetInt("Dies", 5);
        Lose();
        Run("tap");
        Assert.DoesNotContain("advert", output.ToString());
        Lose();
        Assert.Contains("an advert is shown", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("Dies"));
    }

    [Fact]
    public void AStarEvery8sDriftsDownLeftForThreeSeconds()
    {
        Run("wait 2.1");
        var star = GameObject.Find("gwiazda").transform;
        var start = star.position;
        Run("wait 1");
        // Over one second the star moves 6 units left and 6 down.
        Assert.Equal((-6, -6), ((int)Math.Round(star.position.x - start.x), (int)Math.Round(star.position.y - start.y)));
        Assert.DoesNotContain("gwiazda", Run("wait 2"));
        Assert.Contains("gwiazda", Run("wait 5"));
    }

    [Fact]
    public void TheBestAndTheLossCountOutliveTheProgram()
    {
        Lose();
        // A fresh scene reads the best and the loss count back from the prefs file.
        Program.Start();
        Assert.StartsWith("\"High Score 1\"", Run("wait 0.1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Dies"));
    }

    [Fact]
    public void ASolidHitObjectEndsTheRun()
    {
        Run("play");
        // The score is set directly, so the hit stores 3 as the new best.
        GameMenager.Points = 3;
        Solid("Hit", 0.3f, -1.95f);
        Assert.Contains("lose window", Run("wait 0.1"));
        Assert.Equal(3, PlayerPrefs.GetInt("BestScore"));
    }

    [Fact]
    public void TheTestScriptJumpsOnlyFromAFloor()
    {
        var t = Solid("tester", 3, 0).AddComponent<test>();
        (t.Player, t.moc_skoku) = (t.gameObject.AddComponent<Rigidbody2D>(), 300);
        t.Idle = t.Fly = t.Crouch = new GameObject("pose");
        Run("wait 0.1");
        t.Jump();
        // After 0.1 s the tester is still falling from y 0, so the jump does not raise its
        // downward velocity above 0.
        Assert.True(t.Player.velocity.y < 0);
        // After a second it rests on the Floor, where the stub's AddForce turns 300 on a mass of 1
        // into 300 * 0.02 = 6, above the 5 asserted.
        Run("wait 1");
        t.Jump();
        Assert.True(t.Player.velocity.y > 5);
    }
}
