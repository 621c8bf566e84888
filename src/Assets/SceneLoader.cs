/*
 * On player entry, this either loads nextSceneName or, when marked as a death wall, returns the
 * player to x = 0 at the same height. A death wall also shows the next death hint and restarts the
 * wall timer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public string nextSceneName = "";
    public bool isDeathWall = false;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            if (isDeathWall)
            {
                other.transform.position = new Vector3(0, other.transform.position.y, 0);
                // FindObjectOfType returns one active instance or null, and each result is checked
                // so that a scene without that object simply skips the call.
                DeathMessages dm = FindObjectOfType<DeathMessages>();
                if (dm != null) dm.ShowDeathMessage();
                DeathWallTimer dwt = FindObjectOfType<DeathWallTimer>();
                if (dwt != null) dwt.ResetTimer();
            }
            else
            {
                // nextSceneName defaults to empty, so a loader that is not a death wall needs a
                // scene name set.
                SceneManager.LoadScene(nextSceneName);
            }
        }
    }
}
