/*
 * Whenever this is enabled, it types its message onto the screen one character at a time, then
 * reveals a blinking continue prompt, and loads the next scene when Space is pressed after that.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using UnityEngine.SceneManagement;

public class BlackScreen : MonoBehaviour
{
    public TextMeshProUGUI screenText;
    public TextMeshProUGUI continueText;
    public TextMeshProUGUI continueArrow;
    public string message = "Слушая советы, можно обрести многое, а можно и ошибиться...";
    public string nextSceneName = "OccultGame_Stage3";
    /// <summary>
    /// This is set only at the end of TypeText, so Space is ignored while the text is still
    /// appearing.
    /// </summary>
    private bool canContinue = false;

    void OnEnable()
    {
        continueText.gameObject.SetActive(false);
        continueArrow.gameObject.SetActive(false);
        StartCoroutine(TypeText());
    }

    void Update()
    {
        if (canContinue)
        {
            // PingPong over Time.time * 2 takes alpha from 0 to 1 in half a second and back again,
            // giving a one second blink.
            float alpha = Mathf.PingPong(Time.time * 2, 1);
            continueText.color = new Color(1, 1, 1, alpha);
            continueArrow.color = new Color(1, 1, 1, alpha);

            if (Input.GetKeyDown(KeyCode.Space))
            {
                SceneManager.LoadScene(nextSceneName);
            }
        }
    }

    IEnumerator TypeText()
    {
        screenText.text = "";
        foreach (char letter in message.ToCharArray())
        {
            screenText.text += letter;
            yield return new WaitForSeconds(0.05f);
        }
        // A message of 60 characters is fully shown after 3 seconds, and the prompt appears one
        // second later.
        yield return new WaitForSeconds(1f);
        continueText.gameObject.SetActive(true);
        continueArrow.gameObject.SetActive(true);
        canContinue = true;
    }
}
