/*
 * On the player's first entry, this waits 2.5 seconds and hides every listed orb. It then opens
 * the portal with a trigger collider and a FinalPortal set up with the final message.
 */
using UnityEngine;
using TMPro;

public class PortalTimer : MonoBehaviour
{
    public GameObject[] orbs;
    public GameObject portal;
    public GameObject blackScreenCanvas;
    public TextMeshProUGUI blackScreenText;
    [TextArea]
    public string finalMessage = "Лишь познав терпение, мудрость, веру и познав себя — ты понимаешь, что магия всегда была внутри. Ты и есть источник...";

    /// <summary>
    /// This is set before the wait, so entries during the 2.5 second delay do not start a second
    /// run.
    /// </summary>
    private bool triggered = false;

    /// <summary>
    /// Returning IEnumerator makes Unity run this trigger callback as a coroutine, which lets it
    /// wait inside.
    /// </summary>
    System.Collections.IEnumerator OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && !triggered)
        {
            triggered = true;

            yield return new WaitForSeconds(2.5f);

            // Пропадают все шары
            for (int i = 0; i < orbs.Length; i++)
            {
                orbs[i].SetActive(false);
            }

            // Портал открывается
            portal.SetActive(true);
            BoxCollider2D col = portal.AddComponent<BoxCollider2D>();
            col.isTrigger = true;
            FinalPortal p = portal.AddComponent<FinalPortal>();
            p.Setup(blackScreenCanvas, blackScreenText, finalMessage);
        }
    }
}
