/*
 * When the player touches the orb, this lights the second circle part, shows the circle and arrow
 * canvases, and raises the orb 5 units over half a second before deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SecondOrbCollect : MonoBehaviour
{
    public GameObject circleCanvas;
    public Image part2;
    public GameObject arrowCanvas;

    void OnTriggerEnter2D(Collider2D other)
    {
        // This logs every collider that enters, whether or not it is the player.
        Debug.Log("SecondOrb коснулся: " + other.name);
        if (other.CompareTag("Player"))
        {
            Debug.Log("Игрок подобрал SecondOrb!");
            circleCanvas.SetActive(true);
            part2.color = Color.white;
            arrowCanvas.SetActive(true);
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

        gameObject.SetActive(false);
    }
}
