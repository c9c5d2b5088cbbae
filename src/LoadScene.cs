/*
 * Switches to the scene with the given build-settings index.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LoadScene : MonoBehaviour
{
   public void LoadByIndex(int sceneIndex){
    SceneManager.LoadScene(sceneIndex);
   }
}
