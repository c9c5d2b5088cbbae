using UnityEngine;

public class Bolt : MonoBehaviour
{
    public Status playStat;
    // Start is called before the first frame update
    void Start()
    {
        playStat = GameObject.FindGameObjectWithTag("GameController").GetComponent<Status>();
    }

    // Update is called once per frame
    void Update()
    {
        // Always travels left at 12 units per second; it is spawned with identity rotation, so
        // local left is world left.
        transform.Translate(Vector3.left * 12f * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D collision){
            GameObject other = collision.gameObject;
        if(other.tag == "Player"){
            playStat.changeHealth('-');
            Manager.killObject(this.gameObject);
        }
        //does nothing but ignore other world objects
        else{
            // Non-player contacts are switched off for this bolt, so it passes through scenery.
            Physics2D.IgnoreCollision(other.GetComponent<Collider2D>(), GetComponent<Collider2D>());
        }
    }
}
