/*
 * When the player touches the orb, one coroutine plays the closing sequence. The orb rises 5 units
 * in half a second and vanishes, and all four circle parts light up for three seconds. Then the
 * portal appears at a fixed spot and gets a trigger collider plus a FinalPortal that carries the
 * final message.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;

public class FinalOrbCollect : MonoBehaviour
{
    public GameObject circleCanvas;
    public Image part1;
    public Image part2;
    public Image part3;
    public Image part4;
    public GameObject portal;
    public GameObject blackScreenCanvas;
    public TextMeshProUGUI blackScreenText;
    [TextArea]
    public string finalMessage = "Лишь обретя терпение, мудрость, веру и познав себя — ты понимаешь, что магия всегда была внутри. Ты и есть источник...";
    

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // Disabling the collider first makes the sequence start only once, even if the player
            // stays in contact.
            GetComponent<Collider2D>().enabled = false;
            StartCoroutine(PlayFinalAnimation());
        }
    }

    IEnumerator PlayFinalAnimation()
    {
        // Шаг 1 — шар поднимается
        float flyTime = 0f;
        Vector3 startPos = transform.position;
        Vector3 upPos = startPos + Vector3.up * 5f;
        while (flyTime < 0.5f)
        {
            flyTime += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, upPos, flyTime / 0.5f);
            yield return null;
        }
        // Only the sprite is hidden, because the object must stay active for the coroutine to
        // continue.
        GetComponent<SpriteRenderer>().enabled = false;

        // Шаг 2 — пазл зажигается
        part1.color = Color.white;
        part2.color = Color.white;
        part3.color = Color.white;
        part4.color = Color.white;
        circleCanvas.SetActive(true);

        // Шаг 3 — ждём 3 секунды
        yield return new WaitForSeconds(3f);

        // Шаг 4 — пазл исчезает
        circleCanvas.SetActive(false);

        // Шаг 5 — портал появляется справа
        portal.transform.position = new Vector3(5.4f, -0.65f, 0f);
        portal.SetActive(true);

        // The portal only gets its trigger and FinalPortal here, so it can finish the game only
        // after this point. Setup runs in the same frame, before any physics callback can reach
        // the new component.
        BoxCollider2D col = portal.AddComponent<BoxCollider2D>();
        col.isTrigger = true;
        FinalPortal p = portal.AddComponent<FinalPortal>();
        p.Setup(blackScreenCanvas, blackScreenText, finalMessage);
    }
}
