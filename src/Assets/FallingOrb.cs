/*
 * Keeps the orb hovering with no gravity for 30 seconds, then lets it fall until it reaches stopY,
 * where it is frozen in place. Touching it after the fall hides it, centres the player
 * horizontally and types a message, after which the orb object deactivates itself.
 */
using UnityEngine;
using TMPro;
using System.Collections;

public class FallingOrb : MonoBehaviour
{
    public string deathMessage = "Ты считаешь, что все так легко?.. Это грустно... Тем кто не умеет критически размышлять, не достигнет магии... Вернись назад..";
    public GameObject player;
    public TextMeshProUGUI deathText;
    public GameObject textCanvas;
    /// <summary>
    /// This is the height where the fall ends, and StopOrb snaps the orb exactly onto it because a
    /// single frame can overshoot.
    /// </summary>
    public float stopY = -1.76f;

    private float timer = 0f;
    private bool hasFallen = false;
    private bool hasStopped = false;
    private Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.gravityScale = 0f;
    }

    void Update()
    {
        if (!hasFallen)
        {
            timer += Time.deltaTime;
            // Fall runs only once, because hasFallen stops this timer branch.
            if (timer >= 30f)
            {
                Fall();
            }
        }

        if (hasFallen && !hasStopped)
        {
            if (transform.position.y <= stopY)
            {
                StopOrb();
            }
        }
    }

    void Fall()
    {
        hasFallen = true;
        rb.gravityScale = 1f;
    }

    void StopOrb()
    {
        hasStopped = true;
        rb.gravityScale = 0f;
        rb.velocity = Vector2.zero;
        transform.position = new Vector3(transform.position.x, stopY, 0f);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Touching the orb before it has fallen does nothing.
        if (other.CompareTag("Player") && hasFallen)
        {
            // Прячем шар
            GetComponent<SpriteRenderer>().enabled = false;
            GetComponent<Collider2D>().enabled = false;
            rb.gravityScale = 0f;
            rb.velocity = Vector2.zero;

            // Телепорт на середину
            player.transform.position = new Vector3(0f, player.transform.position.y, 0f);

            // The orb is hidden by disabling its components rather than the object, because
            // deactivating the GameObject would stop this coroutine; ShowDeathText deactivates the
            // object at the end.
            StartCoroutine(ShowDeathText());
        }
    }

    IEnumerator ShowDeathText()
    {
        textCanvas.SetActive(true);
        deathText.text = "";
        foreach (char letter in deathMessage.ToCharArray())
        {
            deathText.text += letter;
            yield return new WaitForSeconds(0.03f);
        }

        // A message of N characters is fully typed after N * 0.03 seconds and then stays for four
        // more seconds.
        yield return new WaitForSeconds(4f);
        textCanvas.SetActive(false);
        gameObject.SetActive(false);
    }
}
