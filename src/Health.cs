using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Empty component; health changes go through Status.changeHealth.
/// </summary>
public class Health : MonoBehaviour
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
