using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the start's scene and plays it with the start's commands; what the game prints is kept.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        UnityEngine.Random.InitState(1);
        Console.SetOut(output);
        Scene.Build();
    }

    protected string Printed => output.ToString();
    protected static Survival Survival => Find<Survival>("Survival");
    protected static FirstPersonController Player => Find<FirstPersonController>("Player");
    protected static Animal Bear => Find<Animal>("Bear");
    protected static campfire Fire => Find<campfire>("Campfire");

    protected static T Find<T>(string name) => Host.Find(name).GetComponent<T>();

    protected static bool Active(string name) => Host.Find(name)?.activeInHierarchy == true;

    protected static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Scene.Command(command);
        }
    }

    protected static void BearAt(float z) => Host.Find("Bear").transform.position = new Vector3(0f, 0f, z);

    protected static void Tilt(float degreesDown) => Play("axis Mouse Y " + -degreesDown / 2f, "wait 0.02", "axis Mouse Y 0");

    protected static void Press(string button) => Play("press " + button, "wait 0.02", "release " + button, "wait 0.02");

    /// <summary>
    /// Places a preview with the mouse over the ground: a drag with the left button and a right click.
    /// </summary>
    protected static void Place(string system, string button, float mouseX = 400f)
    {
        Play("click " + system + " " + button, "mouse " + mouseX + " 100", "down 0", "wait 0.1", "down 1", "wait 0.02", "up 1", "up 0", "wait 0.02");
    }

    /// <summary>
    /// Places a campfire in front of the player, walks up to it and looks at it.
    /// </summary>
    protected static void WalkToCampfire()
    {
        Place("BuildSystemCampFire", "SPAWN_CAMPFIRE_BTN");
        Play("axis Vertical 1", "wait 1", "axis Vertical 0", "wait 0.1");
        Tilt(60f);
    }

    /// <summary>
    /// Plays a duel out. answer gives the swipe for each arrow shown, or null for none.
    /// </summary>
    protected static void Duel(Func<string, string> answer)
    {
        BearAt(3f);
        string shown = null;
        for (int frame = 0; frame < 4000 && !Active("TabMenu"); frame++)
        {
            Play("wait 0.02");
            string arrow = new[] { "Right", "Left", "Up", "Down" }.FirstOrDefault(a => Active(a + "Arrow"));
            string swipe = arrow != null && arrow != shown ? answer(arrow) : null;
            if (swipe != null)
            {
                string to = swipe == "Right" ? "600 300" : swipe == "Left" ? "200 300" : swipe == "Up" ? "400 500" : "400 100";
                Play("mouse 400 300", "down 0", "wait 0.02", "mouse " + to, "up 0");
            }
            shown = arrow;
        }
    }
}
