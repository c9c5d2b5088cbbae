using UnityEngine;

public class Enemy : MonoBehaviour
{
    public Status s;
    public bool facingLeft;
    public bool ranged;
    public float shotClock;
    public GameObject bolt;

    // Start is called before the first frame update
    void Start()
    {
        facingLeft = true;
        s = GameObject.FindGameObjectWithTag("GameController").GetComponent<Status>();

    }

    // Update is called once per frame
    void Update()
    {
        // Melee enemies walk at 1 unit per second; ranged ones stand still and fire every 5
        // seconds.
        if(!ranged){
            if(facingLeft){
                transform.Translate(Vector3.left * Time.deltaTime);
            }
            else{
                transform.Translate(Vector3.right * Time.deltaTime);
            }
        }
        else{
            shotClock += Time.deltaTime;
            // The clock resets to 0 rather than subtracting 5, so time past the 5 seconds is
            // dropped.
            if(shotClock >= 5){
                shotClock = 0;
                Instantiate(bolt, new Vector2(transform.position.x,transform.position.y), Quaternion.identity);
            }
        }
    }

    //if enemy has a collision with any item that isn't the player ignore it     
    void OnCollisionEnter2D(Collision2D collision){
        GameObject other = collision.gameObject;
        if(other.tag == "Enemy" || other.tag == "Item"){
            // After the first contact, enemies and items stop colliding with this enemy.
            Physics2D.IgnoreCollision(other.GetComponent<Collider2D>(), GetComponent<Collider2D>());
        }
    }
    /// <summary>
    /// Negating x scale mirrors the sprite; facingLeft must flip with it, because Translate follows
    /// rotation, not scale.
    /// </summary>
    public void flip(){
        facingLeft = !facingLeft;
        Vector3 scaler = transform.localScale;
        scaler.x = scaler.x * -1;
        transform.localScale = scaler;

    }
}
