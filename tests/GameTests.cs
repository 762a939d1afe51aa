/*
 * Drives the game through Game.Step and Game.Main and checks the status lines they print. The
 * constructor opens scene 2, so each test begins with a newly built car, score and props. Static
 * state that no scene load resets, such as PlayerPrefs, the frame count and the quitting handlers,
 * carries over from test to test. Steps feeds frames from a single string and ReloadsAfter times a
 * scene reload.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    public GameTests() => Game.Open(2);

    static string[] Play(string input)
    {
        StringWriter output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        Game.Main();
        // Trim drops the final newline, so each input line read gives exactly one element.
        return output.ToString().Trim().Split('\n');
    }

    /// <summary>
    /// Splitting on '|' makes n pipes into n+1 frames, e.g. "d|a|" runs d, a and an empty frame,
    /// and only the last line is returned.
    /// </summary>
    static string Steps(string lines) => lines.Split('|').Select(Game.Step).ToArray().Last();

    static void ReloadsAfter(int frames)
    {
        CarMovement before = Game.car;
        // frames-1 pipes give exactly `frames` empty steps, during which the car must stand still
        // and stay the same object; the next step must replace it.
        Assert.Contains("speed 0", Steps(new string('|', frames - 1)));
        Assert.Same(before, Game.car);
        Game.Step("");
        Assert.NotSame(before, Game.car);
    }

    [Fact]
    public void StartOpensTheMenu()
    {
        Assert.EndsWith("s scene 0", Play("\n").Single());
    }

    [Fact]
    public void MenuButtonsOpenScenesAndQuit()
    {
        Game.Open(0);
        Assert.Contains("scene 2 x", Game.Step("click playbutton"));
        Game.Open(3);
        Assert.Contains("scene 1 x", Game.Step("click devam"));
        // Quit ends Main after the click's line, so the second input line is never read and one
        // line is printed.
        Assert.Single(Play("click quitbutton\n\n"));
    }

    [Theory]
    [InlineData("d|a|", "x -2.10 z 0.03 speed 35 score 0")]
    [InlineData("hit Coin|hit Coin", "score 2 plays sound1")]
    [InlineData("hit SpeedBoost", "speed 45 score 0 plays sound2")]
    [InlineData("hit SP2|hit SpeedBoost", "speed 55 score 0 plays sound2")]
    [InlineData("hit Whatta hell", "score 0 plays meme1")]
    [InlineData("hit Ben Ekonomistim", "score 0 plays sound3 plays meme2")]
    [InlineData("p", "s scene 3")]
    public void FramesShowWhatThePlayerSees(string lines, string shown)
    {
        Assert.EndsWith(shown, Steps(lines));
    }

    [Fact]
    public void PickupsLeaveTheScene()
    {
        Steps("hit Coin|hit SpeedBoost|hit SP2|hit Whatta hell|hit Ben Ekonomistim");
        // The car, the score and the three props make five, so every object created by the hits
        // must have left the scene.
        Assert.Equal(5, SceneManager.GetActiveScene().GetRootGameObjects().Length);
    }

    [Fact]
    public void ScoreIsStored()
    {
        Game.Step("hit Coin");
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
    }

    [Theory]
    [InlineData("Block", "score 0 plays crash", 148)]
    [InlineData("x", "score 0", 98)]
    [InlineData("y", "score 0", 98)]
    public void CrashReloadsTheScene(string tag, string shown, int frames)
    {
        Assert.EndsWith(shown, Game.Step("hit " + tag));
        ReloadsAfter(frames);
    }

    [Theory]
    [InlineData(-1400, 0)]
    [InlineData(0, -1)]
    public void TrackEndOrFallReloadsOnce(float x, float y)
    {
        // Setting the position directly places the car past the track end or below the ground
        // without any driving.
        Game.car.GetComponent<Rigidbody>().position = new Vector3(x, y, 0);
        ReloadsAfter(100);
        CarMovement reloaded = Game.car;
        // 151 further frames must not replace the reloaded car a second time.
        Steps(new string('|', 150));
        Assert.Same(reloaded, Game.car);
    }

    [Fact]
    public void KeyETurnsTheCar()
    {
        Game.Step("e");
        Assert.Equal(90, Game.car.transform.rotation.eulerAngles.y);
    }

    [Fact]
    public void PropsSpinEachFrame()
    {
        Steps("|");
        // The rotations are in Build's creation order: the props tagged y, x and SpeedBoost.
        Assert.Equal(new[] { new Vector3(0, 2, 0), new Vector3(10, 0, 0), new Vector3(0, 0, 4) },
            SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.GetComponent<Dönme>() != null).Select(o => o.transform.rotation.eulerAngles));
    }

    [Fact]
    public void UnknownTagChangesNothing()
    {
        CarMovement car = Game.car;
        // A tag that no code matches must leave the car moving and unreplaced across 151 more
        // frames.
        Assert.EndsWith("speed 35 score 0", Steps("hit Tree|" + new string('|', 150)));
        Assert.Same(car, Game.car);
    }
}
