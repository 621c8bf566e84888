/*
 * When the player enters, this shows the black screen canvas and deactivates the player and both
 * side walls in the same step.
 */
using UnityEngine;

public class BlackScreenTrigger : MonoBehaviour
{
    public GameObject blackScreenCanvas;
    public GameObject player;
    public GameObject leftWall;
    public GameObject rightWall;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            blackScreenCanvas.SetActive(true);
            player.SetActive(false);
            leftWall.SetActive(false);
            rightWall.SetActive(false);
        }
    }
}
