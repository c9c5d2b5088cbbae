using UnityEngine;

public class Item : MonoBehaviour
{
    public Status s;
    public char effect;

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
            // The effect character goes to Status.addEffect, then the pickup is removed so it
            // applies once.
            s.addEffect(effect);
            Manager.killObject(this.gameObject);
        }
        
        }
}
