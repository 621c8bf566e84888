/*
 * Runs the timed waiting stage, where a clock counting from the scene start or the last death
 * drives the prompts and drops an orb. With no deaths the orb drops at 25 seconds; after a death
 * it drops at 15 seconds. The manager snaps the orb onto its resting spot when it lands and
 * records whether the ghost trigger fired. On collection it opens the bridge, removes the death
 * zone and picks a closing message based on the ghost trigger and whether the player died.
 * AbyssDeath calls PlayerDied, which rewinds the clock and the orb so the timeline runs again.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using UnityEngine.UI;

public class GhostManager : MonoBehaviour
{
    public GameObject jumpArrowCanvas;
    public TextMeshProUGUI playerMessageText;
    public GameObject orb;
    public GameObject circleCanvas;
    public Image part3;
    public GameObject blackScreenCanvas;
    public TextMeshProUGUI blackScreenText;
    public GameObject bridge;
    public GameObject deathZone;
    public GhostTrigger ghostTrigger;

    /// <summary>
    /// This holds the seconds since the scene start or since the last PlayerDied.
    /// </summary>
    private float gameTimer = 0f;
    private bool orbSpawned = false;
    private bool hasDied = false;
    private bool ghostTouched = false;
    private float stopY = -1.76f;
    private float stopX = -5.64f;
    private bool orbStopped = false;
    private Rigidbody2D orbRb;

    void Start()
    {
        orbRb = orb.GetComponent<Rigidbody2D>();
        orbRb.gravityScale = 0f;
    }

    void Update()
    {
        gameTimer += Time.deltaTime;

        // ghostTouched only latches to true here, so it stays true even if triggered changes
        // later.
        if (ghostTrigger != null && ghostTrigger.triggered)
        {
            ghostTouched = true;
        }

        // Сообщения игроку
        if (gameTimer >= 10f && gameTimer < 15f && !orbSpawned)
        {
            playerMessageText.text = "Чего ты ждёшь? Прыгай!";
            playerMessageText.transform.parent.gameObject.SetActive(true);
        }

        // While the orb is not yet out, this hides the prompt for the 15 to 25 second window.
        if (gameTimer >= 15f && gameTimer < 25f && !orbSpawned)
        {
            playerMessageText.text = "";
            playerMessageText.transform.parent.gameObject.SetActive(false);
        }

        // This branch requires that the player has not died, so after a death only the 15 second
        // branch below spawns the orb.
        if (gameTimer >= 25f && !orbSpawned && !hasDied)
        {
            playerMessageText.text = "Молодец, учишься...";
            playerMessageText.transform.parent.gameObject.SetActive(true);
            SpawnOrb();
        }

        // This branch comes after the hiding branch so that its message is the one left visible in
        // that frame at 15 seconds. For example, after a death the prompt returns at 10 seconds
        // and is replaced by this message at 15.
        if (hasDied && gameTimer >= 15f && !orbSpawned)
        {
            playerMessageText.text = "Ты заплатил цену... и научился...";
            playerMessageText.transform.parent.gameObject.SetActive(true);
            SpawnOrb();
        }

        // Остановка шара
        if (orbSpawned && !orbStopped)
        {
            // The orb falls from y = 3 and is snapped to (stopX, stopY) once it passes below
            // stopY, with x reset as well.
            if (orb.transform.position.y <= stopY)
            {
                orbStopped = true;
                orbRb.gravityScale = 0f;
                orbRb.velocity = Vector2.zero;
                orb.transform.position = new Vector3(stopX, stopY, 0f);
            }
        }
    }

    void SpawnOrb()
    {
        orbSpawned = true;
        orb.SetActive(true);
        orb.transform.position = new Vector3(stopX, 3f, 0);
        orbRb.gravityScale = 1f;
        // The text set just before this call disappears after five seconds.
        StartCoroutine(HideMessageAfter(5f));
    }

    IEnumerator HideMessageAfter(float delay)
    {
        yield return new WaitForSeconds(delay);
        playerMessageText.text = "";
        playerMessageText.transform.parent.gameObject.SetActive(false);
    }

    public void CollectOrb()
    {
        ghostTrigger.ghost.SetActive(false);
        part3.color = Color.white;
        circleCanvas.SetActive(true);
        bridge.SetActive(true);
        deathZone.SetActive(false);

        // If the ghost never jumped, the orb is simply hidden and no black screen is shown.
        if (!ghostTouched)
        {
            orb.SetActive(false);
            return;
        }

        string msg = hasDied
            ? "Не все решения приводят к хорошему исходу.."
            : "Не всякая пропасть требует прыжка... Иногда достаточно просто ждать...";

        StartCoroutine(ShowBlackScreen(msg));
    }

    IEnumerator ShowBlackScreen(string msg)
    {
        blackScreenCanvas.SetActive(true);
        blackScreenText.text = "";

        foreach (char letter in msg.ToCharArray())
        {
            blackScreenText.text += letter;
            yield return new WaitForSeconds(0.04f);
        }

        yield return new WaitForSeconds(8f);
        blackScreenCanvas.SetActive(false);
    }

    /// <summary>
    /// This clears the spawning and stopping state so that the timeline, including SpawnOrb, can
    /// run again from zero.
    /// </summary>
    public void PlayerDied()
    {
        hasDied = true;
        gameTimer = 0f;
        orbSpawned = false;
        orbStopped = false;
        orb.SetActive(false);
        orbRb.gravityScale = 0f;
    }
}
