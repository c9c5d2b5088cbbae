using UnityEngine;

public class Objective : MonoBehaviour
{
    public AudioSource[] sounds;
    public Level level;
    // Start is called before the first frame update
    void Start()
    {
        sounds = GameObject.FindGameObjectWithTag("SoundController").GetComponents<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other){
        //this will pull the level scripts complete tag to display the diffculty change in manager
        GameObject player = other.gameObject;
        if(player.tag == "Player"){
            // Index 2 is the third AudioSource on the SoundController, so the component order
            // there matters.
            sounds[2].Play();
            // Manager polls isComplete every frame and then moves to the next level.
            level.isComplete = true;
        }
    }
}
