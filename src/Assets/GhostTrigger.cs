/*
 * On the player's first entry, this marks itself triggered, which GhostManager reads. It then
 * moves the ghost 4 units right over 0.8 seconds and 8 units down over 0.8 seconds, hides the
 * ghost and shows the jump arrow canvas.
 */
using UnityEngine;
using System.Collections;

public class GhostTrigger : MonoBehaviour
{
    public GameObject ghost;
    public GameObject jumpArrowCanvas;
    public bool triggered = false;

    void OnTriggerEnter2D(Collider2D other)
    {
        // The triggered check keeps later entries from replaying the jump.
        if (other.CompareTag("Player") && !triggered)
        {
            triggered = true;
            StartCoroutine(GhostJump());
        }
    }

    IEnumerator GhostJump()
    {
        float time = 0f;
        Vector3 startPos = ghost.transform.position;
        Vector3 forwardPos = startPos + new Vector3(4f, 0f, 0f);
        Vector3 downPos = forwardPos + new Vector3(0f, -8f, 0f);

        // Шаг вперёд
        while (time < 0.8f)
        {
            time += Time.deltaTime;
            // On the last frame time / 0.8 can slightly exceed 1, but Vector3.Lerp clamps it, so
            // the ghost ends exactly on the target.
            ghost.transform.position = Vector3.Lerp(startPos, forwardPos, time / 0.8f);
            yield return null;
        }

        // Падение вниз
        time = 0f;
        while (time < 0.8f)
        {
            time += Time.deltaTime;
            ghost.transform.position = Vector3.Lerp(forwardPos, downPos, time / 0.8f);
            yield return null;
        }

        ghost.SetActive(false);
        jumpArrowCanvas.SetActive(true);
    }
}
