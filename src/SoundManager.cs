using UnityEngine;

/// <summary>
/// Has no behaviour; sounds are played through AudioSource components found by tag elsewhere.
/// </summary>
public class SoundManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
