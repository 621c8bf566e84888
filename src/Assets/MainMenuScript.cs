/*
 * Has two public methods: one loads the OccultGame scene and the other quits the application,
 * which has no effect in the editor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
    public void PlayGame()
    {
        SceneManager.LoadScene("OccultGame");
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
