using UnityEngine;

public class MovingBlock : MonoBehaviour
{
    public GameObject otherPlat;
    public bool movingLeft;
    public bool willSpawn;
    // Start is called before the first frame update
    void Start()
    {
        float difficulty = GameObject.FindGameObjectWithTag("GameController").GetComponent<Manager>().debugSetDiff;
        // Below difficulty 120, unless willSpawn is set, this block is swapped for otherPlat.
        if(difficulty < 120 && !willSpawn){
            otherPlat.gameObject.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(movingLeft){
            // Moves at 2 units per second.
            transform.Translate(Vector3.left * 2f * Time.deltaTime);
        }else{
            transform.Translate(Vector3.right * 2f * Time.deltaTime);
        }
    }

    void OnTriggerEnter2D(Collider2D collision){
        GameObject other = collision.gameObject;
        if(other.tag != "Player" && other.tag != "KillBox"){ //changes direction of moving platfrom if it hits an object except the player or a kill box
            // Any contact other than the player reverses direction; a kill box turns the block itself.
            movingLeft = !movingLeft;
        }
    }

    private void OnTriggerStay2D(Collider2D collision){
        GameObject other = collision.gameObject;
        if(other.tag == "Player"){
            // Parenting makes the player ride along; it runs on Stay, so it is applied again on
            // every physics step.
            other.transform.parent = transform;
        }
    }

    private void OnTriggerExit2D(Collider2D collision){
        GameObject other = collision.gameObject;
        if(other.tag == "Player"){
            // Unparenting on exit stops the player being carried after stepping off.
            other.transform.parent = null;
        }
    }
}
