/*
 * A trigger volume that passes whatever enters it to Manager.killObject, with exceptions: up-down
 * boxes are sent up, moving platforms reverse direction, and platforms, traps and other kill boxes
 * are left alone.
 */
using UnityEngine;

public class KillBox : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision){
        GameObject other = collision.gameObject;
        Debug.Log(other.tag);
        if(other.tag == "UpDownBox"){
            other.gameObject.GetComponent<RandomUpDownBox>().goUp();
        }
        else if(other.tag == "MovingPlat"){
            other.gameObject.GetComponent<MovingBlock>().movingLeft = !other.gameObject.GetComponent<MovingBlock>().movingLeft;
        }
        else if(other.tag != "Platform" && other.tag != "Trap" && other.tag != "KillBox"){
            Manager.killObject(other);
        }
    }
}
