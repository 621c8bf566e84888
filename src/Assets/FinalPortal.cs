/*
 * Holds the canvas, text and message passed to Setup. When the player enters, it types the message
 * at 0.04 seconds per character, waits eight seconds and loads the MainMenu scene.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using UnityEngine.SceneManagement;

public class FinalPortal : MonoBehaviour
{
    GameObject blackScreenCanvas;
    TextMeshProUGUI blackScreenText;
    string message;

    /// <summary>
    /// This must run before the player can enter, because the fields have no other source; the
    /// scripts that add this component call it right after AddComponent.
    /// </summary>
    public void Setup(GameObject canvas, TextMeshProUGUI text, string msg)
    {
        blackScreenCanvas = canvas;
        blackScreenText = text;
        message = msg;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(ShowFinalScreen());
        }
    }

    IEnumerator ShowFinalScreen()
    {
        blackScreenCanvas.SetActive(true);
        blackScreenText.text = "";

        foreach (char letter in message.ToCharArray())
        {
            blackScreenText.text += letter;
            yield return new WaitForSeconds(0.04f);
        }

        yield return new WaitForSeconds(8f);
        SceneManager.LoadScene("MainMenu");
    }
}
