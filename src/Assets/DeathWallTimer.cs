/*
 * Keeps this wall closed and invisible until waitTime seconds pass without a reset. Then it turns
 * off its collider, shows the wall green and slides it 15 units up at 3 units per second.
 */
using UnityEngine;

public class DeathWallTimer : MonoBehaviour
{
    public GameObject circleUI;
    public float waitTime = 60f;
    public SpriteRenderer wallVisual;

    private float timer = 0f;
    /// <summary>
    /// This latches to true once the wait ends, after which the timer stops counting and ResetTimer
    /// has no effect.
    /// </summary>
    private bool wallOpen = false;
    private bool wallMoving = false;
    private Vector3 startPos;
    private Vector3 endPos;
    void Start()
    {
        startPos = transform.position;
        endPos = transform.position + Vector3.up * 15f; // поднять на 15 вверх
        if (wallVisual != null)
        {
            wallVisual.color = Color.clear;
        }
    }
    void Update()
    {
        if (!wallOpen)
        {
            timer += Time.deltaTime;

            if (timer >= waitTime)
            {
                wallOpen = true;
                wallMoving = true;
                GetComponent<Collider2D>().enabled = false;
                if (wallVisual != null)
                {
                    wallVisual.color = Color.green;
                }
            }
        }

        if (wallMoving)
        {
            transform.position = Vector3.MoveTowards(transform.position, endPos, 3f * Time.deltaTime);

            // Stopping within 0.1 units avoids waiting for an exact float match, and at 3 units
            // per second the 15 unit rise takes about 5 seconds.
            if (transform.position.y >= endPos.y - 0.1f)
            {
                wallMoving = false;
            }
        }
    }

    /// <summary>
    /// The death wall calls this on each death, so the countdown restarts from zero while the wall
    /// is still closed.
    /// </summary>
    public void ResetTimer()
    {
        if (!wallOpen)
        {
            timer = 0f;
        }
    }
}
