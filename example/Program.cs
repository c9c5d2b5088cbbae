// The start: a console host that does the engine's part. It builds the menu, then reads typed
// commands, one a line, runs the frames they ask for and prints a status line after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    const string Commands = "play, quit, right N, left N, wait N, crouch N, jump, pause, resume, quitgame, replay";

    public static void Main()
    {
        // A fixed seed makes the same typed commands give the same random choices on each run.
        UnityEngine.Random.InitState(7);
        // Set before the first load, so that scene 0, the menu, is built by Scenes.Build.
        SceneManager.sceneBuilder = Scenes.Build;
        SceneManager.LoadScene(0);
        Console.WriteLine("commands: " + Commands);
        string line;
        // Stops when input ends, where ReadLine gives null, or once a command has made
        // Application.quitting true.
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    /// <summary>Carries out one command and returns the status line after it.</summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line has no words, so command is "" and the default case answers it.
        string command = words.FirstOrDefault() ?? "";
        // A missing or unreadable count gives 1: "right 5" gives 5 and "right x" gives 1. A count
        // of 0 or less runs no held frames, but Hold still runs its release frame.
        int frames = words.Length > 1 && int.TryParse(words[1], out int n) ? n : 1;
        switch (command)
        {
            case "play":
                // Scene index 1 is the game scene that Scenes.Build makes.
                return Click("PlayButton", b => b.GetComponent<LoadScene>().LoadByIndex(1));
            case "quit":
                return Click("QuitButton", b => b.GetComponent<quit>().onClick());
            case "right":
            case "left":
                return Hold(command, frames);
            case "crouch":
                return Hold("s", frames);
            case "jump":
                // Jump and pause press the key for one frame and release it on the next.
                return Hold("space", 1);
            case "pause":
                return Hold("p", 1);
            case "wait":
                return Hold(null, frames);
            case "resume":
                return Click("ResumeButton", b => b.GetComponent<resumeScene>().ContinueGame());
            case "quitgame":
                return Click("QuitGameButton", b => b.GetComponent<quiteGame>().quit());
            case "replay":
                // Scenes.Build gives the replay button no script of its own, so the click calls
                // resetGame on the GameController's Manager directly.
                return Click("ReplayButton", b => GameObject.FindGameObjectWithTag("GameController").GetComponent<Manager>().resetGame());
            default:
                return $"unknown command '{command}'; commands: {Commands}";
        }
    }

    // Holds the key for the frames, then lets go of it for one more frame.
    static string Hold(string key, int frames)
    {
        // Runs frames + 1 frames in all: "right 3" holds the key through 3 frames and releases it
        // on a fourth.
        if (key != null)
        {
            Input.Hold(key);
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        if (key != null)
        {
            Input.LetGo(key);
        }
        // This release frame always runs, so Hold(null, 0) runs exactly one frame.
        Engine.Frame();
        return Status();
    }

    // Presses a button that is on screen, then runs a frame.
    static string Click(string button, Action<GameObject> onClick)
    {
        GameObject shown = GameObject.Find(button);
        // Find sees only objects active in the hierarchy, so a button under a hidden parent ends
        // up here. ReplayButton before the end screen shows is one such case.
        if (shown == null)
        {
            return $"no {button} on screen; " + Status();
        }
        onClick(shown);
        // After a quit, no further frame is run and the status line is skipped.
        if (Application.quitting)
        {
            return "quit";
        }
        return Hold(null, 0);
    }

    static string Status()
    {
        GameObject game = GameObject.FindGameObjectWithTag("GameController");
        // Only the game scene has a GameController, so its absence means the menu is showing.
        if (game == null)
        {
            return "menu: play or quit";
        }
        Manager manager = game.GetComponent<Manager>();
        Status status = game.GetComponent<Status>();
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // Each boost name ends with a space. The line shows the trimmed list, or "none" when the
        // list is empty.
        string boosts = (status.isArmored ? "armour " : "") + (status.isFast ? "speed " : "") + (status.hasJump ? "jump " : "");
        string line = $"level {manager.levelText.text} | time {manager.timer.text.Trim()} | deaths {manager.deathText.text} | health {status.health}"
            + $" | boosts {(boosts == "" ? "none" : boosts.Trim())} | difficulty {Manager.setDiff:0} | player {(player == null ? "none" : ((Vector2)player.transform.position).ToString())}";
        // The totals are added only while the end screen is shown.
        if (manager.endScreen.activeSelf)
        {
            line += $" | END time {manager.totalTimetext.text.Trim()} deaths {manager.totalDeathtext.text} difficulty {manager.setDiffText.text}";
        }
        return line;
    }
}
