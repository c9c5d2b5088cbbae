/*
 * A trap that hangs frozen at its spawn point until the player enters its trigger, then drops its
 * rigidbody constraints so it falls. resetTrap(true) returns it frozen to the position saved in
 * Awake. Traps are destroyed at start when difficulty is below 115.
 */
using UnityEngine;

public class FallingTrap : MonoBehaviour
{
    public GameObject trap;
    public GameObject m;
    public Vector2 startPos;
    public bool grounded;

    public void Awake(){
        Rigidbody2D trapRB = GetComponent<Rigidbody2D>();
        // This is recorded in Awake, before the body is released, so a hard reset returns to the
        // placed position.
        startPos = new Vector2(transform.position.x,transform.position.y);
        trapRB.Sleep();
    }
    // Start is called before the first frame update
    void Start()
    {
        trap = this.gameObject;
        if(grounded){
            trap.GetComponent<Rigidbody2D>().WakeUp();
        }
        float difficulty = GameObject.FindGameObjectWithTag("GameController").GetComponent<Manager>().debugSetDiff;
        Debug.Log(difficulty);
        if(difficulty < 115f){
            Destroy(trap);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision){
        GameObject other = collision.gameObject;
        if(other.tag == "Player"){
            trap.GetComponent<Rigidbody2D>().WakeUp();
            trap.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            
        }
    }

    public void resetTrap(bool hardReset){
        Rigidbody2D trapRB = trap.GetComponent<Rigidbody2D>();

        if(hardReset == true){
            transform.position = startPos;
            // Freezing both axes and rotation restores the hanging state. A soft reset (false)
            // changes nothing.
            trapRB.constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY;
        }
        
    }
}
