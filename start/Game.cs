// The start: plays the game in the console, one frame a line of input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each step of the console loop is one frame. The click or hit, if any, is sent first, then
/// Player.Frame runs the scripts, then a status line is built from the active scene.
/// </summary>
public static class Game
{
    /// <summary>
    /// Build clears menu and car on every scene load and sets only the one that scene has, so Step
    /// must check each for null before use.
    /// </summary>
    public static MenuScript menu;
    public static CarMovement car;
    static Text text;

    /// <summary>
    /// Subscribing in the static constructor means that Build runs for every scene load, including
    /// the first one, from Main or from a test calling Open.
    /// </summary>
    static Game() => SceneManager.sceneLoaded += Build;

    public static void Main()
    {
        bool quit = false;
        // Quitting only sets the flag, so the step that triggered Quit still prints its line and
        // the loop then ends before reading more input.
        Application.quitting += () => quit = true;
        Open(0);
        string line;
        // The loop also ends when input runs out, because ReadLine gives null.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Step(line));
        }
    }

    public static void Open(int scene) => SceneManager.LoadScene(scene);

    public static string Step(string line)
    {
        // Click and hit lines leave this empty, so no key is held during that frame.
        string[] keys = { };
        if (line.StartsWith("click "))
        {
            // The rest of the line is the message name, e.g. "click playbutton" sends "playbutton"
            // to the menu's components; when no menu exists the line does nothing but run a frame.
            menu?.gameObject.SendMessage(line.Substring(6));
        }
        else if (line.StartsWith("hit ") && car != null)
        {
            // "hit Coin" makes an object both named and tagged "Coin" and passes it as both
            // collision fields. With no car, a hit line falls through to the key branch instead.
            GameObject other = new GameObject(line.Substring(4)) { tag = line.Substring(4) };
            car.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other, collider = other });
        }
        else
        {
            // Each space-separated word is a held key; an empty line gives one empty key.
            keys = line.Split(' ');
        }
        // The frame runs after a click, so a scene that the click loaded already runs its first
        // frame in this same step.
        Player.Frame(keys);
        // Time comes from the frame count, e.g. three frames print "0.06s".
        string shown = $"{Time.time:0.00}s scene {SceneManager.GetActiveScene().buildIndex}";
        if (car != null)
        {
            Rigidbody body = car.GetComponent<Rigidbody>();
            shown += $" x {body.position.x:0.00} z {body.position.z:0.00} speed {Math.Abs(body.velocity.x)} score {text.text}";
            // The clips are blank: each ends once shown.
            foreach (AudioSource source in car.gameObject.GetComponents<AudioSource>().Where(s => s.isPlaying))
            {
                // Stopping the source means each played clip is reported in exactly one step.
                shown += " plays " + source.clip.name;
                source.Stop();
            }
        }
        return shown;
    }

    static void Build(Scene scene)
    {
        menu = null;
        car = null;
        // Scenes 0 and 3 only get a menu; every other index gets the car, score and props.
        if (scene.buildIndex == 0 || scene.buildIndex == 3)
        {
            menu = new GameObject("menu").AddComponent<MenuScript>();
            return;
        }
        GameObject body = new GameObject("car");
        body.AddComponent<Rigidbody>();
        // This unnamed first source holds the crash clip and is listed ahead of src and whatta
        // when Step reports clips.
        body.AddComponent<AudioSource>().clip = Clip("crash");
        car = body.AddComponent<CarMovement>();
        car.src = body.AddComponent<AudioSource>();
        car.whatta = body.AddComponent<AudioSource>();
        car.sound1 = Clip("sound1");
        car.sound2 = Clip("sound2");
        car.meme1 = Clip("meme1");
        car.meme2 = Clip("meme2");
        SoundEffects effects = body.AddComponent<SoundEffects>();
        effects.src = car.src;
        effects.sound3 = Clip("sound3");
        Score display = new GameObject("score").AddComponent<Score>();
        // The Text is kept in a static field so that Step can print the score without looking it
        // up.
        text = display.score = display.gameObject.AddComponent<Text>();
        display.carMovement = car;
        // Each prop gets a spinning script and a tag that CarMovement's collisions can match.
        foreach (string tag in new[] { "y", "x", "SpeedBoost" })
        {
            new GameObject(tag) { tag = tag }.AddComponent<Dönme>();
        }
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };
}
