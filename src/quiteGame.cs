/*
 * Closes the application; Application.Quit is ignored inside the editor.
 */
using UnityEngine;

public class quiteGame : MonoBehaviour
{
    public void quit(){
        Application.Quit();
        Debug.Log("we gone");
    }
}
