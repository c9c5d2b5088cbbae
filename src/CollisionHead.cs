/*
 * When the player touches this trigger, it plays a hit sound, pushes the player along this
 * object's up axis and damages the Status taken from e, removing armor instead of health while it
 * is armored. Enemy and item contacts are ignored from then on.
 */
using UnityEngine;

public class CollisionHead : MonoBehaviour
{
    public Status s;
    public GameObject e;
    public bool gotHit;
    public AudioSource hitSound;

    // Start is called before the first frame update
    void Start()
    {
        s = e.GetComponent<Status>();
        hitSound = GameObject.FindGameObjectWithTag("SoundController").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision){
        GameObject other = collision.gameObject;
        if(other.tag == "Player"){
            
            hitSound.Play();
            Rigidbody2D playerBody = other.GetComponent<Rigidbody2D>();
            playerBody.AddForce(transform.up * 1250);
            if(!s.isArmored){
                s.changeHealth('-');
            }else{
                s.destoryArmor(false);
            }
        }
        //does nothing but ignore enemy objects
        if(other.tag == "Enemy" || other.tag == "Item"){
                Physics2D.IgnoreCollision(other.GetComponent<Collider2D>(), GetComponent<Collider2D>());
        }
    }
}
