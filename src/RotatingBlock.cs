/*
 * Orbits the block around center at 50 degrees per second in the direction set by movingLeft,
 * carrying a player in its trigger as a child.
 */
using UnityEngine;

public class RotatingBlock : MonoBehaviour
{
    public Transform center;
    public Vector3 zAxis;
    public bool movingLeft;
    // Start is called before the first frame update
    void Start()
    {
        zAxis = new Vector3(0,0,1);
    }

    // Update is called once per frame
    void Update()
    {
        if(movingLeft){
            transform.RotateAround(center.position,zAxis,50 * Time.deltaTime);
            // RotateAround also turns the block, so resetting rotation keeps it upright and it
            // only travels along the circle.
            transform.rotation = Quaternion.identity;
        }else{
            transform.RotateAround(center.position,zAxis,-50 * Time.deltaTime);
            transform.rotation = Quaternion.identity;
        }
    }

    private void OnTriggerStay2D(Collider2D collision){
        GameObject other = collision.gameObject;
        if(other.tag == "Player"){
            other.transform.parent = transform;
        }
    }

    private void OnTriggerExit2D(Collider2D collision){
        GameObject other = collision.gameObject;
        if(other.tag == "Player"){
            other.transform.parent = null;
        }
    }
}
