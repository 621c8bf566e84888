/*
 * Types a hint message letter by letter, holds it for three seconds, then fades it out over two
 * seconds. Each death restarts this with the next hint in the list.
 */
using UnityEngine;
using TMPro;
using System.Collections;

public class DeathMessages : MonoBehaviour
{
    public TextMeshProUGUI messageText;

    private string[] messages = new string[]
    {
        "Магия обретается со временем...",
        "Говорят... если слушать советы мудрых людей, можно многому обучиться...",
        "С терпением появляется великая сила...",
        "На дне терпения оседает золото..."
    };

    /// <summary>
    /// This counts calls to ShowDeathMessage, and Start already shows the first message, so deaths
    /// begin from the second entry.
    /// </summary>
    private int deathCount = 0;

    void Start()
    {
        StartCoroutine(TypeText(messages[0]));
    }

    public void ShowDeathMessage()
    {
        deathCount++;
        // Stopping the running typewriter or fade before starting a new one keeps two coroutines
        // from writing to the same text.
        StopAllCoroutines();
        // A fade that is cut short leaves the color partly transparent, so alpha is restored
        // before the next message.
        messageText.color = Color.white;
        // With four messages, deaths 1, 2 and 3 pick entries 1, 2 and 3, and death 4 wraps back to
        // entry 0.
        int index = deathCount % messages.Length;
        StartCoroutine(TypeText(messages[index]));
    }

    IEnumerator TypeText(string text)
    {
        messageText.text = "";
        foreach (char letter in text.ToCharArray())
        {
            messageText.text += letter;
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(3f);

        // Плавное исчезновение
        float fadeTime = 2f;
        float timer = 0f;
        Color originalColor = messageText.color;
        while (timer < fadeTime)
        {
            timer += Time.deltaTime;
            // When timer / fadeTime is 0.5, alpha is 0.5, and alpha reaches 0 once the timer
            // passes two seconds.
            float alpha = Mathf.Lerp(1f, 0f, timer / fadeTime);
            messageText.color = new Color(originalColor.r, originalColor.g, originalColor.b, alpha);
            yield return null;
        }

        messageText.text = "";
        messageText.color = originalColor;
    }
}
