/*
 * After Setup has stored a canvas, text and message, each player entry shows the canvas and types
 * the message at 0.04 seconds per character.
 */
using UnityEngine;
using TMPro;
using System.Collections;

public class PortalTrigger : MonoBehaviour
{
    GameObject blackScreenCanvas;
    TextMeshProUGUI blackScreenText;
    string message;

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

    /// <summary>
    /// The canvas stays shown after the last character, because nothing in this class hides it or
    /// loads a scene.
    /// </summary>
    IEnumerator ShowFinalScreen()
    {
        blackScreenCanvas.SetActive(true);
        blackScreenText.text = "";

        foreach (char letter in message.ToCharArray())
        {
            blackScreenText.text += letter;
            yield return new WaitForSeconds(0.04f);
        }
    }
}
