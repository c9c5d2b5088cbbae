/*
 * Pressing P toggles the pause panel. It sets timeScale to zero while the panel shows and back to
 * one on resume. The panel is found by tag and hidden at start.
 */
using UnityEngine;

public class pauseScene : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject pausePanel;
    void Start()
    {
        // This lookup must happen before the panel is hidden, because tag searches skip inactive
        // objects.
        pausePanel = GameObject.FindWithTag("PausePanel");
        pausePanel.SetActive(false);
        Debug.Log("we started the pause script");
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.P)){
            Debug.Log("you pressed p");
            if(!pausePanel.activeInHierarchy){
                PauseGame();
                Debug.Log("should be paused");
            }else if(pausePanel.activeInHierarchy){
                ContinueGame();
                Debug.Log("should be playing");
            }
        }
    }

    void PauseGame(){
         pausePanel.SetActive(true);
         Time.timeScale = 0f;
    }

    public void ContinueGame()
    {
        pausePanel.SetActive(false);
        Time.timeScale = 1f;
    }
}
