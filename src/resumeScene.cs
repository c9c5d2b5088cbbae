using UnityEngine;

public class resumeScene : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject pausePanel;
    void Start()
    {
        // GameObject.Find only finds active objects, so the panel must start active.
        pausePanel = GameObject.Find("PausePanel");
    }

    public void ContinueGame()
    {
        // Restores normal time after a pause set it to zero.
        Time.timeScale = 1f;
        pausePanel.SetActive(false);
        Debug.Log("we used continue game function");
    }
}
