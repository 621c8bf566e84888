// Does Unity's part for stage 1: presses Play in the main menu, builds the "OccultGame" scene's objects
// from the real scripts, wired as the scene wires them, and plays it at 60 frames a second.
using System;
using TMPro;
using UnityEngine;

const float frame = 1f / 60;
const string nextScene = "OccultGame_Stage2";

new GameObject("MainMenu").AddComponent<MainMenuScript>().PlayGame();

var player = new GameObject("Player") { tag = "Player" };
// Without gravity the player stays at y = 0, so it walks straight into the wall and the exit.
player.AddComponent<Rigidbody2D>().gravityScale = 0;
player.AddComponent<BoxCollider2D>();
player.AddComponent<PlayerMovement>();

var hint = new GameObject("HintText").AddComponent<TextMeshProUGUI>();
hint.gameObject.AddComponent<DeathMessages>().messageText = hint;

var wall = new GameObject("DeathWall");
wall.transform.position = new Vector3(5, 0, 0);
wall.AddComponent<BoxCollider2D>().isTrigger = true;
var wallTimer = wall.AddComponent<DeathWallTimer>();
wallTimer.wallVisual = wall.AddComponent<SpriteRenderer>();
wall.AddComponent<SceneLoader>().isDeathWall = true;

var exit = new GameObject("Exit");
exit.transform.position = new Vector3(10, 0, 0);
exit.AddComponent<BoxCollider2D>().isTrigger = true;
exit.AddComponent<SceneLoader>().nextSceneName = nextScene;

string typed = "", shown = "";
float unchanged = 0;
bool opened = false;
// At most 120 s of game time, 7200 frames; the loop also ends once the exit has loaded stage 2.
for (int n = 0; n < 120 * 60 && Engine.LoadedScene != nextScene; n++)
{
    Engine.Run(frame);
    // A hint counts as typed once its text has stood still for half a second.
    unchanged = hint.text == typed ? unchanged + frame : 0;
    typed = hint.text;
    if (typed != "" && typed != shown && unchanged >= 0.5f)
    {
        Console.WriteLine($"[{Time.time,5:F1} s] Hint: {typed}");
        if (shown == "") Engine.Hold(KeyCode.D);
        shown = typed;
    }
    // Contacts are not detected on their own, so passing the wall's x is sent as a touch.
    if (player.transform.position.x >= wall.transform.position.x)
    {
        Engine.Touch(wall, player);
        // Back at x = 0 means the wall sent the player back; D stays up until the wall opens.
        if (player.transform.position.x == 0)
        {
            Console.WriteLine($"[{Time.time,5:F1} s] The player touches the wall and is sent back to x = 0");
            Engine.Release(KeyCode.D);
        }
    }
    if (!opened && !wall.GetComponent<Collider2D>().enabled)
    {
        Console.WriteLine($"[{Time.time,5:F1} s] The wall opens: it turns green and rises");
        opened = true;
        Engine.Hold(KeyCode.D);
    }
    if (player.transform.position.x >= exit.transform.position.x) Engine.Touch(exit, player);
}
return Engine.LoadedScene == nextScene ? 0 : 1;
