/*
 * When the player enters, this teleports the player to (0, -2) and clears its velocity so the fall
 * speed does not carry over. It also activates the platform, moves the camera to that spot and
 * sets the message text.
 */
using UnityEngine;
using TMPro;

public class FallToPlatform : MonoBehaviour
{
    public GameObject player;
    public GameObject platform;
    public GameObject orb;
    public GameObject camera;
    public GameObject messageText;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            player.transform.position = new Vector3(0, -2f, 0);
            player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            platform.SetActive(true);
            // Z stays at -10 so that the camera keeps viewing the 2D plane from in front.
            camera.transform.position = new Vector3(0, -2f, -10);
            messageText.GetComponent<TextMeshProUGUI>().text = "Ты поверил... и обрёл...";
        }
    }
}
