using UnityEngine;

public class quit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Button handler; Application.Quit has no effect in the editor.
    /// </summary>
    public void onClick(){
        Application.Quit();
    }
}
