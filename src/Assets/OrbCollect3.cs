/*
 * When the player touches the orb, this turns off its own collider and the jump arrow and raises
 * the orb 5 units over half a second. It then tells GhostManager that the orb is collected and
 * deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class OrbCollect3 : MonoBehaviour
{
    public GhostManager manager;
    public GameObject jumpArrowCanvas;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            GetComponent<Collider2D>().enabled = false;
            jumpArrowCanvas.SetActive(false);
            StartCoroutine(FlyUp());
        }
    }

    IEnumerator FlyUp()
    {
        float time = 0;
        Vector3 startPos = transform.position;
        Vector3 endPos = startPos + Vector3.up * 5f;

        while (time < 0.5f)
        {
            time += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, endPos, time / 0.5f);
            yield return null;
        }

        // This is called after the rise, so the bridge and the closing message come only after the
        // animation.
        manager.CollectOrb();
        gameObject.SetActive(false);
    }
}
