/*
 * Checks stage 2's scripts: the false orb that falls and sends the player back, the second and
 * left orbs that light part2, the black screen that types its message before Space continues, and
 * the fall onto the platform. Each helper wires one script's fields with fresh objects. The tests
 * then touch triggers and run time through Engine and assert the outcome. The last test lets the
 * false orb fall, has a non-player object touch every trigger, and expects nothing to change.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Stage 2, advice and faith.
public class Stage2Tests : World
{
    static FallingOrb FalseOrb()
    {
        var orb = Trigger<FallingOrb>();
        orb.gameObject.AddComponent<Rigidbody2D>();
        orb.gameObject.AddComponent<SpriteRenderer>();
        // The orb starts 3.76 units above the player at the same x, so when it falls it lands on
        // the player's spot, (3, -1.76).
        orb.transform.position = new Vector3(3, 2, 0);
        (orb.deathText, orb.textCanvas, orb.player) = (Text(), NewObject(false), Player());
        orb.player.transform.position = new Vector3(3, -1.76f, 0);
        return orb;
    }

    [Fact]
    public void FalseOrbFallsAfterThirtySecondsAndItsTouchSendsThePlayerBack()
    {
        var orb = FalseOrb();
        Engine.Run(29);
        // At 29 s the orb has not dropped; touching it now must neither move it nor send the
        // player back.
        Engine.Touch(orb.gameObject, orb.player);
        Assert.Equal(2, orb.transform.position.y);
        Assert.Equal(3, orb.player.transform.position.x);
        // By 32 s it must have fallen onto (3, -1.76, 0).
        Engine.Run(3);
        Assert.Equal(new Vector3(3, -1.76f, 0), orb.transform.position);

        Engine.Touch(orb.gameObject, orb.player);
        Assert.False(orb.GetComponent<SpriteRenderer>().enabled);
        Assert.False(orb.GetComponent<Collider2D>().enabled);
        // The touch sends the player back to x = 0 and keeps y.
        Assert.Equal(new Vector3(0, -1.76f, 0), orb.player.transform.position);
        Engine.Run(5);
        Assert.Equal(orb.deathMessage, orb.deathText.text);
        Assert.True(orb.textCanvas.activeSelf);
        // The message shows by 5 s after the touch and is gone by 9 s, with the orb switched off
        // as well.
        Engine.Run(4);
        Assert.False(orb.textCanvas.activeSelf);
        Assert.False(orb.gameObject.activeSelf);
    }

    [Fact]
    public void SecondOrbLogsTheTouchLightsPart2ShowsTheArrowAndFliesAway()
    {
        var orb = Trigger<SecondOrbCollect>();
        (orb.circleCanvas, orb.arrowCanvas, orb.part2) = (NewObject(false), NewObject(false), Make<Image>());
        orb.part2.color = Color.clear;
        // In the stub Debug.Log prints to the console, so swapping Console.Out catches the log
        // line; it is put back before the asserts so a failure does not leave output redirected.
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        Engine.Touch(orb.gameObject, Player());
        Console.SetOut(console);
        Assert.Contains("SecondOrb коснулся: Player", log.ToString());
        Assert.Equal(Color.white, orb.part2.color);
        Assert.True(orb.circleCanvas.activeSelf && orb.arrowCanvas.activeSelf);
        Engine.Run(0.6f);
        Assert.Equal(5, orb.transform.position.y);
        Assert.False(orb.gameObject.activeSelf);
    }

    [Fact]
    public void LeftOrbLightsPart2RemovesTheLeftBoundaryAndFliesAway()
    {
        var orb = Trigger<LeftOrbCollect>();
        (orb.circleCanvas, orb.leftBoundary, orb.part2) = (NewObject(false), NewObject(), Make<Image>());
        orb.part2.color = Color.clear;
        Engine.Touch(orb.gameObject, Player());
        Assert.Equal(Color.white, orb.part2.color);
        Assert.True(orb.circleCanvas.activeSelf);
        Assert.False(orb.leftBoundary.activeSelf);
        Engine.Run(0.6f);
        Assert.Equal(5, orb.transform.position.y);
        Assert.False(orb.gameObject.activeSelf);
    }

    static BlackScreenTrigger BlackScreenScene()
    {
        var screen = NewObject(false).AddComponent<BlackScreen>();
        (screen.screenText, screen.continueText, screen.continueArrow) = (Text(), Text(), Text());
        var trigger = Trigger<BlackScreenTrigger>();
        (trigger.blackScreenCanvas, trigger.player) = (screen.gameObject, Player());
        (trigger.leftWall, trigger.rightWall) = (NewObject(), NewObject());
        return trigger;
    }

    [Fact]
    public void BlackScreenTypesItsMessageAndOnlyThenSpaceLoadsStage3()
    {
        var trigger = BlackScreenScene();
        var screen = trigger.blackScreenCanvas.GetComponent<BlackScreen>();
        Engine.Touch(trigger.gameObject, trigger.player);
        Assert.True(screen.gameObject.activeSelf);
        // Entering the black screen hides the player and both walls; the continue prompt stays
        // hidden until typing ends.
        Assert.False(trigger.player.activeSelf || trigger.leftWall.activeSelf || trigger.rightWall.activeSelf);
        Assert.False(screen.continueText.gameObject.activeSelf || screen.continueArrow.gameObject.activeSelf);
        Engine.Run(1);
        Assert.StartsWith(screen.screenText.text, screen.message);
        // After one second only 10 to 25 characters are typed, and Space pressed now must not load
        // anything; Press lasts one frame, since Frame clears pressed keys.
        Assert.InRange(screen.screenText.text.Length, 10, 25);
        Engine.Press(KeyCode.Space);
        Engine.Run(0.1f);
        Assert.Null(Engine.LoadedScene);

        Engine.Run(5);
        Assert.Equal(screen.message, screen.screenText.text);
        Assert.True(screen.continueText.gameObject.activeSelf && screen.continueArrow.gameObject.activeSelf);
        // The text's alpha is compared with the arrow's a tenth of a second later, so this holds
        // only while the two fade together and keep changing.
        float alpha = screen.continueText.color.a;
        Engine.Run(0.1f);
        Assert.NotEqual(alpha, screen.continueArrow.color.a);
        Assert.Null(Engine.LoadedScene);
        Engine.Press(KeyCode.Space);
        // One frame is enough, because the script sees Space through GetKeyDown only in the frame
        // that follows Press.
        Engine.Run(1f / 60);
        Assert.Equal("OccultGame_Stage3", Engine.LoadedScene);
    }

    static FallToPlatform Fall()
    {
        var fall = Trigger<FallToPlatform>();
        (fall.player, fall.platform, fall.camera, fall.messageText) = (Player(1), NewObject(false), NewObject(), Text().gameObject);
        fall.player.transform.position = new Vector3(3, -8, 0);
        fall.player.GetComponent<Rigidbody2D>().velocity = new Vector2(2, -7);
        return fall;
    }

    [Fact]
    public void FallPutsThePlayerOnThePlatformWithTheMessage()
    {
        var fall = Fall();
        Engine.Touch(fall.gameObject, fall.player);
        Assert.Equal(new Vector3(0, -2, 0), fall.player.transform.position);
        Assert.Equal(Vector2.zero, fall.player.GetComponent<Rigidbody2D>().velocity);
        Assert.True(fall.platform.activeSelf);
        Assert.Equal(new Vector3(0, -2, -10), fall.camera.transform.position);
        Assert.Equal("Ты поверил... и обрёл...", fall.messageText.GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void TouchesByAnythingButThePlayerDoNothing()
    {
        var falseOrb = FalseOrb();
        var left = Trigger<LeftOrbCollect>();
        (left.circleCanvas, left.leftBoundary, left.part2) = (NewObject(false), NewObject(), Make<Image>());
        var blackScreen = BlackScreenScene();
        var fall = Fall();
        // 32 s lets the false orb land first, so the stranger touches it at the point where a
        // player's touch would send the player back.
        Engine.Run(32);
        var ghost = Stranger();
        foreach (var target in new[] { falseOrb.gameObject, left.gameObject, blackScreen.gameObject, fall.gameObject })
            Engine.Touch(target, ghost);
        Engine.Run(1);
        Assert.True(falseOrb.GetComponent<SpriteRenderer>().enabled && left.gameObject.activeSelf);
        Assert.Equal(3, falseOrb.player.transform.position.x);
        Assert.True(left.leftBoundary.activeSelf && blackScreen.player.activeSelf);
        Assert.False(blackScreen.blackScreenCanvas.activeSelf || fall.platform.activeSelf);
    }
}
