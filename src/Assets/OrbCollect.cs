/*
 * When the player touches the orb, this lights the first circle part, shows the circle canvas and
 * hides the orb canvas. The orb then rises 5 units over half a second and deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class OrbCollect : MonoBehaviour
{
    public GameObject circleCanvas;
    public Image part1;
    public GameObject orbCanvas;

    /// <summary>
    /// This is a per-instance count of player entries, and part1 is colored only when the count is
    /// 1.
    /// </summary>
    private int orbsCollected = 0;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            orbsCollected++;

            if (orbsCollected == 1)
            {
                part1.color = Color.white;
            }

            circleCanvas.SetActive(true);
            orbCanvas.SetActive(false);

            StartCoroutine(FlyUp());
        }
    }

    IEnumerator FlyUp()
    {
        float time = 0;
        Vector3 startPos = transform.position;
        Vector3 endPos = transform.position + Vector3.up * 5f;

        while (time < 0.5f)
        {
            time += Time.deltaTime;
            // Vector3.Lerp clamps its fraction, so an overshoot on the last frame still ends
            // exactly at endPos.
            transform.position = Vector3.Lerp(startPos, endPos, time / 0.5f);
            yield return null;
        }

        gameObject.SetActive(false);
    }
}
