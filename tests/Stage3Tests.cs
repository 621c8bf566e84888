/*
 * Checks stage 3's timed schedule and its two endings. Stage3 wires GhostManager to the orb, the
 * ghost trigger, the message panel, part3, the bridge, the black screen and the abyss, and the
 * tests reach the player through the abyss script. The asserts follow the manager's clock: a
 * message at about 10 s, the orb's drop at about 25 s, and a closing screen whose text depends on
 * whether the ghost was seen or the player fell first.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Stage 3, "OccultGame_Stage3", learning from another's mistake.
public class Stage3Tests : World
{
    // The scene: GhostManager holds the orb (OrbCollect3 on it), the ghost trigger, the message text in
    // its panel, part3, the black screen, the bridge and the death zone, which is the abyss.
    static GhostManager Stage3()
    {
        var manager = Make<GhostManager>();
        var ghost = Trigger<GhostTrigger>();
        (ghost.ghost, ghost.jumpArrowCanvas) = (NewObject(), NewObject(false));
        // The orb starts inactive; the manager shows it when it drops.
        var orb = NewObject(false);
        orb.AddComponent<Rigidbody2D>();
        orb.AddComponent<BoxCollider2D>().isTrigger = true;
        var collect = orb.AddComponent<OrbCollect3>();
        (collect.manager, collect.jumpArrowCanvas) = (manager, ghost.jumpArrowCanvas);
        (manager.orb, manager.ghostTrigger, manager.jumpArrowCanvas) = (orb, ghost, ghost.jumpArrowCanvas);
        manager.playerMessageText = Text();
        // The panel is reached only through the text's parent; in the stub a parent does not hide
        // its child, so the tests check the panel object itself.
        manager.playerMessageText.transform.parent = NewObject(false).transform;
        (manager.circleCanvas, manager.part3, manager.bridge) = (NewObject(false), Make<Image>(), NewObject(false));
        (manager.blackScreenCanvas, manager.blackScreenText) = (NewObject(false), Text());
        manager.part3.color = Color.clear;
        var abyss = Trigger<AbyssDeath>();
        (abyss.manager, abyss.player) = (manager, Player());
        (abyss.blackScreenCanvas, abyss.blackScreenText) = (manager.blackScreenCanvas, manager.blackScreenText);
        manager.deathZone = abyss.gameObject;
        return manager;
    }

    /// <summary>
    /// The player is held only on the abyss script, so tests get it from there.
    /// </summary>
    static GameObject ThePlayer(GhostManager manager) => manager.deathZone.GetComponent<AbyssDeath>().player;

    [Fact]
    public void MessagesComeAtTenAndFifteenSecondsAndAtTwentyFiveTheOrbDrops()
    {
        var manager = Stage3();
        var text = manager.playerMessageText;
        var panel = text.transform.parent.gameObject;
        // 9.9 s is 594 frames, just under the 10 s message; 0.2 s more puts the run past it.
        Engine.Run(9.9f);
        Assert.False(panel.activeSelf);
        Engine.Run(0.2f);
        Assert.Equal("Чего ты ждёшь? Прыгай!", text.text);
        Assert.True(panel.activeSelf);
        Engine.Run(5);
        // At 15.1 s the text is empty and the panel and orb are hidden; at 25.1 s the next message
        // shows, with the orb at x = -5.64 and just starting its drop.
        Assert.Equal("", text.text);
        Assert.False(panel.activeSelf || manager.orb.activeSelf);
        Engine.Run(10);
        Assert.Equal("Молодец, учишься...", text.text);
        Assert.True(panel.activeSelf && manager.orb.activeSelf);
        Assert.Equal(-5.64f, manager.orb.transform.position.x);
        Assert.InRange(manager.orb.transform.position.y, 2.8f, 3f);
        Engine.Run(2);
        // Two seconds later the orb rests at y = -1.76, and it is still there three seconds on,
        // after the panel has closed.
        Assert.Equal(new Vector3(-5.64f, -1.76f, 0), manager.orb.transform.position);
        Engine.Run(3);
        Assert.Equal(new Vector3(-5.64f, -1.76f, 0), manager.orb.transform.position);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void GhostWalksOffTheEdgeOnTheFirstTouchOnly()
    {
        var trigger = Stage3().ghostTrigger;
        trigger.ghost.transform.position = new Vector3(1, 0, 0);
        Engine.Touch(trigger.gameObject, Player());
        // In 0.4 s the ghost walks about 2 units from x = 1; a second touch must not restart it,
        // and by 1.7 s it has dropped to (5, -8, 0) and is hidden.
        Engine.Run(0.4f);
        Assert.InRange(trigger.ghost.transform.position.x, 2.8f, 3.2f);
        Engine.Touch(trigger.gameObject, Player());
        Engine.Run(1.3f);
        Assert.Equal(new Vector3(5, -8, 0), trigger.ghost.transform.position);
        Assert.False(trigger.ghost.activeSelf);
        Assert.True(trigger.jumpArrowCanvas.activeSelf);
    }

    [Fact]
    public void OrbCollectedAfterSeeingTheGhostLightsPart3AndTypesTheLesson()
    {
        var manager = Stage3();
        Engine.Touch(manager.ghostTrigger.gameObject, ThePlayer(manager));
        // By 27 s the orb has dropped and landed, so the touch comes after its fall.
        Engine.Run(27);
        Engine.Touch(manager.orb, ThePlayer(manager));
        Assert.False(manager.orb.GetComponent<Collider2D>().enabled || manager.jumpArrowCanvas.activeSelf);
        Engine.Run(0.6f);
        Assert.False(manager.orb.activeSelf || manager.ghostTrigger.ghost.activeSelf || manager.deathZone.activeSelf);
        Assert.Equal(Color.white, manager.part3.color);
        Assert.True(manager.circleCanvas.activeSelf && manager.bridge.activeSelf && manager.blackScreenCanvas.activeSelf);
        Engine.Run(4);
        Assert.Equal("Не всякая пропасть требует прыжка... Иногда достаточно просто ждать...", manager.blackScreenText.text);
        // The black screen must stay up 11.6 s after the touch and be gone by 12.6 s.
        Engine.Run(7);
        Assert.True(manager.blackScreenCanvas.activeSelf);
        Engine.Run(1);
        Assert.False(manager.blackScreenCanvas.activeSelf);
    }

    [Fact]
    public void OrbCollectedWithoutSeeingTheGhostJustGoes()
    {
        var manager = Stage3();
        // Without a ghost touch the orb only hides itself and the death zone and lights the circle
        // and bridge; the black screen never shows.
        Engine.Run(27);
        Engine.Touch(manager.orb, ThePlayer(manager));
        Engine.Run(1);
        Assert.False(manager.orb.activeSelf || manager.deathZone.activeSelf || manager.blackScreenCanvas.activeSelf);
        Assert.True(manager.circleCanvas.activeSelf && manager.bridge.activeSelf);
        Assert.Equal("", manager.blackScreenText.text);
    }

    [Fact]
    public void AbyssSendsThePlayerBackAndTheOrbDropsAgainFifteenSecondsLater()
    {
        var manager = Stage3();
        var player = ThePlayer(manager);
        Engine.Touch(manager.ghostTrigger.gameObject, player);
        // 25.5 s puts the orb mid-drop; the fall hides it and restarts its wait, so it is still
        // hidden 14.9 s after the fall and shown by 15.1 s.
        Engine.Run(25.5f);
        player.transform.position = new Vector3(-3, -6, 0);
        Engine.Touch(manager.deathZone, player);
        // The abyss puts the player back at (-5, -1.76, 0) from wherever it fell.
        Assert.Equal(new Vector3(-5, -1.76f, 0), player.transform.position);
        Assert.False(manager.orb.activeSelf);
        Assert.True(manager.blackScreenCanvas.activeSelf);
        Assert.Equal("каждый учится на своих ошибках... а мудрый — на чужих", manager.blackScreenText.text);
        Engine.Run(6.1f);
        Assert.False(manager.blackScreenCanvas.activeSelf);
        Engine.Run(8.8f);
        Assert.False(manager.orb.activeSelf);
        Engine.Run(0.2f);
        Assert.True(manager.orb.activeSelf);
        Assert.Equal("Ты заплатил цену... и научился...", manager.playerMessageText.text);
        Engine.Run(2);
        Assert.Equal(new Vector3(-5.64f, -1.76f, 0), manager.orb.transform.position);
        // Collecting after a fall must show a different closing line from the one on the ghost
        // path.
        Engine.Touch(manager.orb, player);
        Engine.Run(3);
        Assert.Equal("Не все решения приводят к хорошему исходу..", manager.blackScreenText.text);
    }

    [Fact]
    public void TouchesByAnythingButThePlayerDoNothing()
    {
        var manager = Stage3();
        Engine.Run(27);
        var ghost = Stranger();
        foreach (var target in new[] { manager.ghostTrigger.gameObject, manager.orb, manager.deathZone })
            Engine.Touch(target, ghost);
        Engine.Run(1);
        // triggered stays false, so the ghost trigger did not accept the stranger's touch.
        Assert.False(manager.ghostTrigger.triggered || manager.blackScreenCanvas.activeSelf);
        Assert.True(manager.orb.activeSelf && manager.orb.GetComponent<Collider2D>().enabled);
        Assert.Equal(Color.clear, manager.part3.color);
    }
}
