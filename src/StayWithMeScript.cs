using UnityEngine;

/// <summary>
/// Runs only once, at Start, and has no per-frame behaviour.
/// </summary>
public class StayWithMeScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        transform.parent = transform;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
