using UnityEngine;

/// <summary>
/// Enter toggles the pause menu, and resume always sets the time scale back to 1.
/// </summary>
public class Pause : MonoBehaviour
{
    public GameObject pauseMenuUI;
    private bool paused;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // DetectPlayer also reads Enter for restart, so a press while lost reaches both scripts.
        if (Input.GetKeyDown(KeyCode.Return))
        {
            if (paused)
            {
                resume();
            }
            else
            {
                pause();
            }
        }
    }

    void pause()
    {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        paused = true;
    }

    void resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        paused = false;
    }
}
