/*
 * Holds one level's timer, death count, completion flag and expected values, and turns them into
 * an actual difficulty once the level is complete. The timer counts up every frame while the level
 * is active, and resetPlayer spawns a new player at the starting-position object.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
    public bool isComplete;
    public float timer;
    public float expecTime;
    public float actDiff;
    public float expecDiff;
    public float offset;
    public int deathCount;
    public int expecDeath;
    public int numZones;
    public Collider[] colliders;
    public Zone[] zones;
    public Vector2 startPos;
    public GameObject player;
    public GameObject startingPosition;

    // Start is called before the first frame update
    void Start()
    {
        colliders = GetComponents<Collider>();

        startPos = new Vector2(startingPosition.transform.position.x,startingPosition.transform.position.y);
    }
    

    // Update is called once per frame
    void Update()
    {
            timer += Time.deltaTime;
    }

    public void resetPlayer(){
        startPos = startingPosition.transform.position;
        Instantiate(player, startPos, Quaternion.identity);
        Debug.Log("STUCK IN LEVEL");
    }
    public Vector2 getStartPos(){
        return startPos;
    }
    public bool getComplete(){
        return isComplete;
    }

    public float getTime(){
        return timer;
    }

    public float getDeaths(){
        return deathCount;
    }

    public float getExpecDiff(){
        return expecDiff;
    }

    public float getActDiff(){
        return actDiff;
    }

    public float actDiffCalc(){
        if(!isComplete){
            return 0;
        }
        // Each second over the expected time and each death over the expected count add one. For
        // example, expecDiff 100, timer 70 against 60 and 3 deaths against 2 give offset 11 and
        // actDiff 111.
        offset = (timer - expecTime) + (deathCount - expecDeath);
        actDiff = expecDiff + offset;
        return actDiff; 
    }

}
