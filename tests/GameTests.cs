/*
 * These tests play the game through Player.Do commands, as a player would, and check scene
 * objects, GameManager state and everything printed to the console. The constructor resets the
 * shared state, sends Console output into a fresh StringWriter and then loads level 0. Because
 * GameManager.Instance, AdsHandler.Instance and the loaded level are static and shared, parallel
 * test runs are turned off for the assembly. Output assertions read all the text printed since the
 * constructor, so Count matches whole lines rather than substrings.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game driven as the player drives it.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        GameManager.Instance.isAdReady = false;
        // GameManager.Instance outlives each test, so its values are restored here; the ad test's
        // checks at 59 and 61 seconds rely on this starting value.
        GameManager.Instance.TimerObject = 60;
        // A fresh handler starts with no interstitial requested, so a request left over from an
        // earlier test cannot turn into "interstitial shown".
        AdsHandler.Instance = new AdsHandler();
        // Output is redirected before the first level loads, so anything printed while level 0
        // starts is captured too.
        Console.SetOut(output);
        Player.Start();
    }

    /// <summary>
    /// Returns all output since the constructor, not just the output of these commands, so Contains
    /// on the result can also match earlier lines.
    /// </summary>
    string Play(params string[] commands)
    {
        foreach (var command in commands) Player.Do(command);
        return output.ToString();
    }

    /// <summary>
    /// If Find gives null for a missing or inactive object, the .transform access throws instead of
    /// failing an assertion.
    /// </summary>
    static Transform At(string name)
    {
        return GameObject.Find(name).transform;
    }

    static tk2dSprite Sprite(string name)
    {
        return GameObject.Find(name).GetComponent<tk2dSprite>();
    }

    /// <summary>
    /// Lines are split on '\n' and trimmed, so a trailing '\r' is dropped and only exact whole
    /// lines are counted.
    /// </summary>
    static int Count(string text, string line)
    {
        return text.Split('\n').Count(l => l.Trim() == line);
    }

    [Fact]
    public void MenuStartsThePlaneAndMusicThenMoreOpensTheStoreAndPlayLoadsTheKitchen()
    {
        Play("wait 1");
        Assert.True(At("Plan").position.y > 1);
        Assert.Contains("sound MainSound", output.ToString());

        Play("click More");
        Assert.Contains("open https://play.google.com/store/apps/developer?id=Example+Studio", output.ToString());
        // Opening the store leaves the game on the menu.
        Assert.Equal(0, Application.loadedLevel);

        Assert.Contains("level 1", Play("click Play"));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void PlayButtonWigglesBetweenPlusAndMinusTwentyDegrees()
    {
        // The button starts at +20 degrees and the sign flips every half second, checked to one
        // decimal place: after 0.5 s it is -20, after 1.0 s it is +20 again.
        Assert.Equal(20, At("Play").eulerAngles.z, 1);
        Play("wait 0.5");
        Assert.Equal(-20, At("Play").eulerAngles.z, 1);
        Play("wait 0.5");
        Assert.Equal(20, At("Play").eulerAngles.z, 1);
    }

    [Fact]
    public void SoundControllerRequestsAnAdEverySixtySecondsAndIsKeptAcrossLevels()
    {
        // The object is fetched before Play loads the kitchen, so Assert.Same can show that the
        // same object survives the level change.
        var sound = GameObject.Find("MainSound");
        Play("click Play", "wait 59");
        Assert.False(GameManager.Instance.isAdReady);
        Play("wait 2");
        Assert.True(GameManager.Instance.isAdReady);
        Assert.Same(sound, GameObject.Find("MainSound"));
        // The request appears between 59 and 61 seconds and is printed only once in that span.
        Assert.Equal(1, Count(output.ToString(), "ad: interstitial requested"));

        // Showing the ad clears isAdReady, and after another 61 seconds a second request follows.
        AdsHandler.Instance.ShowAdmobInterstitial();
        Assert.False(GameManager.Instance.isAdReady);
        Play("wait 61");
        Assert.True(GameManager.Instance.isAdReady);
        Assert.Equal(2, Count(output.ToString(), "ad: interstitial requested"));
    }

    [Fact]
    public void KitchenPoursEachBowlInTurnStirsAndNextShowsTheAdThenLoadsFilling()
    {
        // The time adds up to 40 + 0.1 + 4 + 4 + 3 × 4 + 4.5 = 64.6 seconds before Next is
        // clicked, which is past the 60-second request, so clicking Next finds an interstitial to
        // show.
        Play("wait 40", "click Play", "wait 0.1", "drag MilkJug 3 3", "wait 4");
        // Dropping the jug at (3, 3) pours nothing: the layer stays at scale 0 and the egg bowl
        // gets no Drag yet.
        Assert.Equal(0, At("MilkJugLayer").localScale.x);
        Assert.Null(GameObject.Find("EggBowl").GetComponent<Drag>());

        Play("drag MilkJug -1 -1", "wait 4");
        Assert.Equal(1, At("MilkJugLayer").localScale.x);
        Assert.Contains("particles MilkAnimation", output.ToString());
        // The collider is removed after pouring, so the jug can no longer be pressed.
        Assert.Null(GameObject.Find("MilkJug").GetComponent<Collider>());

        Play("drag EggBowl -1 -1", "wait 4", "drag ChessBowl -1 -1", "wait 4", "drag BeansBowl -1 -1", "wait 4");
        Assert.Equal(1, At("EggLayer").localScale.x);
        Assert.Equal(1, At("ChessLayer").localScale.x);
        Assert.Equal(1, At("BeansLayer").localScale.x);

        Play("drag Spoon -1 -1", "wait 4.5");
        Assert.Null(GameObject.Find("Spoon"));
        // Once stirring ends, the spoon is gone and Next has slid to x 3.3, checked to two
        // decimals.
        Assert.Equal(3.3f, At("Next").position.x, 2);
        Assert.Contains("sound ClapEnd", output.ToString());

        Play("click Next", "wait 0.9");
        Assert.Contains("ad: interstitial shown", output.ToString());
        // The level is still 1 at 0.9 s and has become 2 by 1.1 s, so the load starts between
        // those times.
        Assert.Equal(1, Application.loadedLevel);
        Play("wait 0.2");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void FillingPoursTheChosenShapeThroughTheFridgeAndNextLoadsDecoration()
    {
        Play("click Play", "click Next", "wait 2.5");
        Assert.Equal(2, Application.loadedLevel);
        // After 2.5 s the third shape button has slid to x 2.708132, checked to three decimals.
        Assert.Equal(2.708132f, At("Shape3").position.x, 3);
        Assert.Contains("sound EnterSound", output.ToString());
        Assert.Contains("ad: Leadbolt alert", output.ToString());

        Play("click Shape2");
        Assert.Null(GameObject.Find("Shape1"));
        Assert.Null(GameObject.Find("BgT"));
        // The chosen shape number picks sprites from the collection that Levels builds: "2" and
        // "1st-lyer2".
        Assert.Equal("2", Sprite("Shapes").spriteName);
        Assert.Equal("1st-lyer2", Sprite("ShapesLayer").spriteName);

        // Pane, Door and Shapes answer one click each: the script disables them.
        Play("click Shapes", "click Pane", "click Pane", "wait 4", "click Door", "click Door", "wait 1",
             "click Shapes", "click Shapes", "wait 5");
        Assert.Equal(4, Count(output.ToString(), "sound ClickSound"));
        Assert.Equal(1, At("ShapesLayer").localScale.x);
        Assert.Equal("after-fridge2", Sprite("ShapesLayer").spriteName);

        Play("wait 1.6");
        Assert.Contains("sound GoodWork", output.ToString());
        Assert.Equal(-1.838439f, At("Shapes").position.y, 3);

        Play("click Next");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void DecorationShowsTheChosenShapeTogglesLiquidAndCookiesAndStaysOnNext()
    {
        // Waiting 1.1 s lets the delayed load of level 2 finish; the shape chosen there carries
        // into Decoration, which shows the "3" variants.
        Play("click Play", "click Next", "wait 1.1", "click Shape3", "click Next", "wait 0.1");
        Assert.Equal("3shape", Sprite("Chocolate").spriteName);
        Assert.Equal("3lyer", Sprite("LiquidLayer").spriteName);
        Assert.Equal("3cookies", Sprite("BeansLayer").spriteName);

        Play("click Liquid");
        // Each press flips both the layer's alpha between 1 and 0 and the matching GameManager
        // flag, and Liquid and Cookies work independently.
        Assert.Equal(1, Sprite("LiquidLayer").color.a);
        Assert.True(GameManager.Instance.b_isLiquied);
        Play("click Liquid", "click Cookies");
        Assert.Equal(0, Sprite("LiquidLayer").color.a);
        Assert.False(GameManager.Instance.b_isLiquied);
        Assert.Equal(1, Sprite("BeansLayer").color.a);
        Assert.True(GameManager.Instance.b_isCookies);
        Play("click Cookies");
        Assert.Equal(0, Sprite("BeansLayer").color.a);
        Assert.False(GameManager.Instance.b_isCookies);

        // Next asks for level 4, but Levels.All only has builders for levels 0 to 3, so the load
        // fails and level 3 stays loaded.
        Assert.Contains("Level '4' (-1) couldn't be loaded", Play("click Next", "wait 0.1"));
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void EscapeGoesBackOneLevelButNotFromTheMenu()
    {
        Play("key Escape");
        Assert.Equal(0, Application.loadedLevel);

        Play("click Play", "click Next", "wait 1.1", "click Next", "wait 0.1");
        Assert.Equal(3, Application.loadedLevel);
        Play("key Escape");
        Assert.Equal(2, Application.loadedLevel);
        Play("key Escape");
        Assert.Equal(1, Application.loadedLevel);
        // Stepping back from 3 to 2 and from 2 to 1 prints no ad request; only the step back to
        // the menu does.
        Assert.DoesNotContain("ad: interstitial requested", output.ToString());
        Play("key Escape");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Contains("ad: interstitial requested", output.ToString());
    }

    [Fact]
    public void DraggedObjectFollowsThePointerFiresItsEventsAndHidesTheCursorWhilePressed()
    {
        Host.Reset();
        var box = new GameObject("Box");
        box.transform.position = new Vector3(1, 1, 5);
        var drag = box.AddComponent<Drag>();
        string events = "";
        drag.ActionDownEvent += () => events += "down ";
        drag.ActionMoveEvent += () => events += "move ";
        drag.ActionUpEvent += () => events += "up";

        Host.Press(box);
        Assert.False(Cursor.visible);
        Host.MoveMouse(3, -2);
        // MoveMouse moves only x and y, so the box keeps its z of 5.
        Assert.Equal(new Vector3(3, -2, 5), box.transform.position);
        Host.Release();
        Assert.True(Cursor.visible);
        // Each event fires once per press, in the order down, move, up.
        Assert.Equal("down move up", events);
    }
}
