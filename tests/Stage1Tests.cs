/*
 * Checks stage 1's scripts one at a time: the menu buttons, walking, the blinking hint texts, the
 * typed death hints, the death wall with its timer, the exit and the first orb. Each test wires
 * only the components its script needs, drives keys, contacts and time through Engine, and asserts
 * positions, colours, texts and the loaded scene. The last test touches every trigger with a
 * non-player object and expects none of them to react.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The main menu, walking, the blinking hints and stage 1, "OccultGame".
public class Stage1Tests : World
{
    /// <summary>
    /// Builds the wall as the scene does: a trigger collider, its timer, the sprite the timer
    /// recolours and a SceneLoader set as a death wall; waitTime defaults to 60 s.
    /// </summary>
    static GameObject DeathWall(float waitTime = 60)
    {
        var wall = NewObject();
        wall.AddComponent<BoxCollider2D>().isTrigger = true;
        var timer = wall.AddComponent<DeathWallTimer>();
        timer.waitTime = waitTime;
        timer.wallVisual = wall.AddComponent<SpriteRenderer>();
        wall.AddComponent<SceneLoader>().isDeathWall = true;
        return wall;
    }

    [Fact]
    public void MenuButtonsLoadTheGameAndQuit()
    {
        var menu = Make<MainMenuScript>();
        menu.PlayGame();
        Assert.Equal("OccultGame", Engine.LoadedScene);
        Assert.False(Engine.HasQuit);
        menu.ExitGame();
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void PlayerWalksWhileAOrDIsHeldAndKeepsItsFall()
    {
        var player = Player(gravity: 1);
        player.AddComponent<PlayerMovement>();
        var body = player.GetComponent<Rigidbody2D>();
        Engine.Hold(KeyCode.D);
        // One second is 60 frames, but the stub moves bodies before Update sets the velocity, so
        // only 59 frames move the player: 59 × 5 / 60 ≈ 4.92, inside 4.8 to 5. Gravity alone takes
        // vy to about -9.81, which the script must leave in place.
        Engine.Run(1);
        Assert.Equal(5, body.velocity.x);
        Assert.True(body.velocity.y < -9);
        Assert.InRange(player.transform.position.x, 4.8f, 5f);
        Engine.Release(KeyCode.D);
        Engine.Hold(KeyCode.A);
        Engine.Run(0.1f);
        Assert.Equal(-5, body.velocity.x);
        Engine.Release(KeyCode.A);
        Engine.Run(0.1f);
        Assert.Equal(0, body.velocity.x);
    }

    [Fact]
    public void HintsBlinkWhiteBetweenClearAndOpaque()
    {
        var texts = Enumerable.Range(0, 6).Select(_ => Text()).ToArray();
        Make<BlinkArrow>().arrow = texts[0];
        Make<BlinkRightArrow>().arrowText = texts[1];
        var jump = Make<BlinkJumpArrow>();
        (jump.jumpText, jump.hintText) = (texts[2], texts[3]);
        var stage3 = Make<BlinkArrowStage3>();
        (stage3.arrow, stage3.collectText) = (texts[4], texts[5]);
        // One second of alpha is kept per text; each must dip to 0.05 or less and climb to 0.95 or
        // more within it, while r, g and b stay white.
        var alphas = texts.Select(_ => new float[60]).ToArray();
        for (int frame = 0; frame < 60; frame++)
        {
            Engine.Run(1f / 60);
            for (int i = 0; i < texts.Length; i++)
            {
                Assert.Equal((1f, 1f, 1f), (texts[i].color.r, texts[i].color.g, texts[i].color.b));
                alphas[i][frame] = texts[i].color.a;
            }
        }
        foreach (var a in alphas)
        {
            Assert.InRange(a.Min(), 0f, 0.05f);
            Assert.InRange(a.Max(), 0.95f, 1f);
        }
    }

    [Fact]
    public void HintsAreTypedHeldFadedAndEachDeathTypesTheNextInTurn()
    {
        var text = Text();
        var hints = Make<DeathMessages>();
        hints.messageText = text;
        Engine.Run(0.5f);
        Assert.InRange(text.text.Length, 5, 12);
        // Here the typed text is the expected start, so the check is that what has been typed so
        // far is a prefix of the full hint.
        Assert.StartsWith(text.text, "Магия обретается со временем...");
        Engine.Run(2);
        Assert.Equal("Магия обретается со временем...", text.text);
        // At 5.8 s the hint is fading; by 7.8 s it is cleared and its alpha is back to 1 for the
        // next one.
        Engine.Run(3.3f);
        Assert.InRange(text.color.a, 0.1f, 0.9f);
        Engine.Run(2);
        Assert.Equal(("", 1f), (text.text, text.color.a));

        hints.ShowDeathMessage();
        Engine.Run(0.5f);
        // A second death half a second in replaces the hint being typed, so six seconds later the
        // third hint stands; the fourth call comes back round to the opening hint.
        hints.ShowDeathMessage();
        Engine.Run(6);
        Assert.Equal("С терпением появляется великая сила...", text.text);
        hints.ShowDeathMessage();
        Engine.Run(0.2f);
        Assert.StartsWith("На ", text.text);
        hints.ShowDeathMessage();
        Engine.Run(0.2f);
        Assert.StartsWith("Маг", text.text);
    }

    [Fact]
    public void DeathWallSendsThePlayerBackWithTheNextHintAndStartsItsTimerOver()
    {
        var text = Text();
        Make<DeathMessages>().messageText = text;
        var wall = DeathWall();
        var player = Player();
        player.transform.position = new Vector3(4.9f, 1, 0);
        // The death comes 50 s in and restarts the timer: the wall is still shut 51 s after the
        // touch and open by 61 s, not 10 s after the touch as the first countdown would have had
        // it. Only x is reset; y stays 1.
        Engine.Run(50);
        Engine.Touch(wall, player);
        Assert.Equal(new Vector3(0, 1, 0), player.transform.position);
        Engine.Run(1);
        Assert.StartsWith("Говорят", text.text);
        Engine.Run(50);
        Assert.True(wall.GetComponent<Collider2D>().enabled);
        Engine.Run(10);
        Assert.False(wall.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void WallOpensAfterItsWaitRisesFifteenUnitsAndSendsNobodyBack()
    {
        var wall = DeathWall(waitTime: 10);
        var sprite = wall.GetComponent<SpriteRenderer>();
        Engine.Run(0.1f);
        // A shut wall is drawn clear; once open it turns green.
        Assert.Equal(Color.clear, sprite.color);
        Engine.Run(10);
        Assert.False(wall.GetComponent<Collider2D>().enabled);
        Assert.Equal(Color.green, sprite.color);
        Engine.Run(2);
        // Two seconds after opening the wall is near y = 6, and five more put it within 0.1 of 15.
        Assert.InRange(wall.transform.position.y, 5.5f, 6.5f);
        Engine.Run(5);
        Assert.InRange(wall.transform.position.y, 14.9f, 15f);
        var player = Player();
        player.transform.position = new Vector3(3, 0, 0);
        // The collider is off, so Engine.Touch delivers nothing and the player keeps x = 3.
        Engine.Touch(wall, player);
        Assert.Equal(3, player.transform.position.x);
    }

    [Fact]
    public void ExitLoadsTheNextScene()
    {
        var exit = Trigger<SceneLoader>();
        exit.nextSceneName = "OccultGame_Stage2";
        Engine.Touch(exit.gameObject, Player());
        Assert.Equal("OccultGame_Stage2", Engine.LoadedScene);
    }

    static OrbCollect FirstOrb()
    {
        var orb = Trigger<OrbCollect>();
        (orb.circleCanvas, orb.orbCanvas, orb.part1) = (NewObject(false), NewObject(), Make<Image>());
        orb.part1.color = Color.clear;
        return orb;
    }

    [Fact]
    public void FirstOrbLightsPart1ShowsTheCircleAndFliesAway()
    {
        var orb = FirstOrb();
        Engine.Touch(orb.gameObject, Player());
        Assert.Equal(Color.white, orb.part1.color);
        Assert.True(orb.circleCanvas.activeSelf);
        Assert.False(orb.orbCanvas.activeSelf);
        // After 0.25 s the orb is partway up; by 0.6 s it is at y = 5 and inactive, which in the
        // stub also stops its coroutines.
        Engine.Run(0.25f);
        Assert.InRange(orb.transform.position.y, 1, 4);
        Engine.Run(0.35f);
        Assert.False(orb.gameObject.activeSelf);
        Assert.Equal(5, orb.transform.position.y);
    }

    [Fact]
    public void TouchesByAnythingButThePlayerDoNothing()
    {
        var wall = DeathWall();
        var exit = Trigger<SceneLoader>();
        exit.nextSceneName = "OccultGame_Stage2";
        var orb = FirstOrb();
        var ghost = Stranger();
        // x = 3 is kept away from 0 so that a wrongful send-back would show.
        ghost.transform.position = new Vector3(3, 0, 0);
        foreach (var target in new[] { wall, exit.gameObject, orb.gameObject }) Engine.Touch(target, ghost);
        Engine.Run(1);
        Assert.Equal(3, ghost.transform.position.x);
        Assert.Null(Engine.LoadedScene);
        Assert.True(orb.gameObject.activeSelf);
        Assert.Equal(Color.clear, orb.part1.color);
    }
}
