/*
 * Checks the last stage's two ways back to the main menu: collecting the final orb, and the portal
 * timer. Each test wires the script's fields with fresh objects, touches triggers through
 * Engine.Touch and advances time with Engine.Run, then asserts what the script has shown, hidden
 * or moved. EnterPortal holds the shared ending, the typed closing message and the load of
 * MainMenu, so both paths are checked against the same timing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The final stage, knowing yourself, and the portal back to the main menu.
public class FinalStageTests : World
{
    /// <summary>
    /// The canvases and portal start inactive and the four circle parts clear, so each later assert
    /// sees a change the orb made.
    /// </summary>
    static FinalOrbCollect FinalOrb()
    {
        var orb = Trigger<FinalOrbCollect>();
        orb.gameObject.AddComponent<SpriteRenderer>();
        (orb.part1, orb.part2, orb.part3, orb.part4) = (Make<Image>(), Make<Image>(), Make<Image>(), Make<Image>());
        foreach (var part in new[] { orb.part1, orb.part2, orb.part3, orb.part4 }) part.color = Color.clear;
        (orb.circleCanvas, orb.portal) = (NewObject(false), NewObject(false));
        (orb.blackScreenCanvas, orb.blackScreenText) = (NewObject(false), Text());
        return orb;
    }

    static PortalTimer Timer()
    {
        var timer = Trigger<PortalTimer>();
        // Two visible orbs give the timer something to hide; the test later expects both to be
        // inactive.
        timer.orbs = new[] { NewObject(), NewObject() };
        (timer.portal, timer.blackScreenCanvas, timer.blackScreenText) = (NewObject(false), NewObject(false), Text());
        return timer;
    }

    // Touching the open portal types the message on the black screen and loads "MainMenu" 8 s later.
    static void EnterPortal(GameObject portal, GameObject player, TMPro.TextMeshProUGUI text, string message)
    {
        Assert.True(portal.activeSelf && portal.GetComponent<Collider2D>().isTrigger);
        Engine.Touch(portal, player);
        Assert.True(text.gameObject.activeSelf);
        // Seven seconds after the touch the message must be complete; the next two runs put the
        // load between 13.5 and 14.5 seconds after the touch.
        Engine.Run(7);
        Assert.Equal(message, text.text);
        Engine.Run(6.5f);
        Assert.Null(Engine.LoadedScene);
        Engine.Run(1);
        Assert.Equal("MainMenu", Engine.LoadedScene);
    }

    [Fact]
    public void FinalOrbLightsTheWholeCircleThenOpensThePortalBackToTheMenu()
    {
        var orb = FinalOrb();
        var player = Player();
        Engine.Touch(orb.gameObject, player);
        Assert.False(orb.GetComponent<Collider2D>().enabled);
        // 0.6 s is 36 frames at 1/60 s, by which time the orb must be at y = 5 with its sprite
        // off.
        Engine.Run(0.6f);
        Assert.Equal(5, orb.transform.position.y);
        Assert.False(orb.GetComponent<SpriteRenderer>().enabled);
        Assert.All(new[] { orb.part1, orb.part2, orb.part3, orb.part4 }, part => Assert.Equal(Color.white, part.color));
        Assert.True(orb.circleCanvas.activeSelf);
        // The circle must still show at 3.5 s with the portal shut, and be gone by 3.7 s with the
        // portal placed at (5.4, -0.65, 0).
        Engine.Run(2.9f);
        Assert.True(orb.circleCanvas.activeSelf && !orb.portal.activeSelf);
        Engine.Run(0.2f);
        Assert.False(orb.circleCanvas.activeSelf);
        Assert.Equal(new Vector3(5.4f, -0.65f, 0), orb.portal.transform.position);
        EnterPortal(orb.portal, player, orb.blackScreenText, orb.finalMessage);
    }

    [Fact]
    public void PortalTimerOpensThePortalOnceAfterTwoAndAHalfSeconds()
    {
        var timer = Timer();
        var player = Player();
        Engine.Touch(timer.gameObject, player);
        // At 2.4 s, just under the two and a half second wait, the portal must still be shut and
        // both orbs shown.
        Engine.Run(2.4f);
        Assert.False(timer.portal.activeSelf);
        Assert.True(timer.orbs.All(orb => orb.activeSelf));
        Engine.Touch(timer.gameObject, player);
        Engine.Run(3);
        Assert.True(timer.orbs.All(orb => !orb.activeSelf));
        EnterPortal(timer.portal, player, timer.blackScreenText, timer.finalMessage);
    }

    [Fact]
    public void TouchesByAnythingButThePlayerDoNothing()
    {
        var orb = FinalOrb();
        var timer = Timer();
        var ghost = Stranger();
        Engine.Touch(orb.gameObject, ghost);
        Engine.Touch(timer.gameObject, ghost);
        Engine.Run(4);
        Assert.True(orb.GetComponent<Collider2D>().enabled && timer.orbs[0].activeSelf);
        Assert.False(orb.portal.activeSelf || timer.portal.activeSelf);
        Engine.Touch(timer.gameObject, Player());
        Engine.Run(3);
        // Once the portal is open, a stranger entering it must not bring up the black screen.
        Engine.Touch(timer.portal, ghost);
        Engine.Run(1);
        Assert.False(timer.blackScreenCanvas.activeSelf);
    }
}
