/*
 * A platform that rises fast while the player is on it or after goUp is called, and sinks slowly
 * once the player leaves or it passes height 4. Standing on it parents the player to it.
 */
using UnityEngine;

public class RandomUpDownBox : MonoBehaviour
{
    public bool playerIsOn;
    public int downCount;
    // Start is called before the first frame update
    void Start()
    {
        downCount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Above y = 4 the climb is cancelled and downCount becomes nonzero, so the box sinks at
        // 6.25 units per second against 25.5 going up.
        if(transform.position.y > 4f){
            playerIsOn = false;
            downCount++;
        }

        if(playerIsOn){
            transform.Translate(Vector3.up * 25.5f * Time.deltaTime);
        }else if(!playerIsOn && downCount >=1){
            transform.Translate(Vector3.down * 6.25f * Time.deltaTime);
        }
        
    }

    public void goUp(){
        playerIsOn = true;
    }
    private void OnTriggerStay2D(Collider2D collision){
        GameObject other = collision.gameObject;
        if(other.tag == "Player"){
            other.transform.parent = transform;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision){
        GameObject other = collision.gameObject;
        if(other.tag == "Player"){
            playerIsOn = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision){
        GameObject other = collision.gameObject;
        if(other.tag == "Player"){
            playerIsOn = false;
            downCount++;
            other.transform.parent = null;
        }
    }
}
