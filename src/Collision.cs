/*
 * When the player enters this trigger, it pushes the player back and either strips armor or takes
 * health through the shared Status on the GameController. Enemy and item colliders are ignored
 * from then on.
 */
using UnityEngine;

public class Collision : MonoBehaviour
{
    public Status s;
    public GameObject e;
    // Start is called before the first frame update
    void Start()
    {
        s = GameObject.FindGameObjectWithTag("GameController").GetComponent<Status>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision){
        GameObject other = collision.gameObject;
        if(other.tag == "Player"){
            Rigidbody2D displace = other.GetComponent<Rigidbody2D>();
            Rigidbody2D forceOrigin = e.GetComponent<Rigidbody2D>();
            
            // This points from e toward the player. The double negation in AddForce keeps that
            // direction, so the player is pushed away from e, three times as hard when unarmored.
            Vector2 force = displace.transform.position - forceOrigin.transform.position;
            if(s.isArmored){
                s.destoryArmor(true);
                displace.AddForce(-(force.normalized)*-1500);
            }
            else{
                s.changeHealth('-');
                displace.AddForce(-(force.normalized)*-4500);
            }
        }
        //does nothing but ignore enemy objects
        if(other.tag == "Enemy" || other.tag == "Item"){
                Physics2D.IgnoreCollision(other.GetComponent<Collider2D>(), GetComponent<Collider2D>());
        }
    }
}
