/*
 * When the player touches this trigger, it reports the death to the GhostManager, moves the player
 * back to a fixed spot and shows a black screen message for six seconds.
 */
using UnityEngine;
using TMPro;
using System.Collections;

public class AbyssDeath : MonoBehaviour
{
    public GhostManager manager;
    public GameObject blackScreenCanvas;
    public TextMeshProUGUI blackScreenText;
    public GameObject player;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // This runs before the teleport so that the manager resets its timeline and orb state
            // for the retry.
            manager.PlayerDied();
            player.transform.position = new Vector3(-5f, -1.76f, 0f);
            StartCoroutine(ShowDeathScreen());
        }
    }

    IEnumerator ShowDeathScreen()
    {
        blackScreenCanvas.SetActive(true);
        blackScreenText.text = "каждый учится на своих ошибках... а мудрый — на чужих";
        yield return new WaitForSeconds(6f);
        blackScreenCanvas.SetActive(false);
    }
}
