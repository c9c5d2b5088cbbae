using UnityEngine;

public class TurnAroundBox : MonoBehaviour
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
    /// Only objects tagged Enemy turn around, and each needs an Enemy component or the flip call
    /// fails.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        GameObject c = collision.gameObject;
        if(c.tag == "Enemy")
        {
            c.gameObject.GetComponent<Enemy>().flip();
        }
    }
}
