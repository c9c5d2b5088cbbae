/*
 * Fires the bolt prefab from this object's position at random intervals of three to seven seconds.
 * It runs only when the manager's difficulty is at least 145, and disables itself at start
 * otherwise.
 */
using UnityEngine;

public class BoltThrower : MonoBehaviour
{
    public GameObject bolt;
    public float shotClock;
    public float multiple;

    // Start is called before the first frame update
    void Start()
    {
        float difficulty = GameObject.FindGameObjectWithTag("GameController").GetComponent<Manager>().debugSetDiff;
        if(difficulty < 145f){
            this.gameObject.SetActive(false);
        }

        multiple = Random.Range(3f,7f);
    }

    // Update is called once per frame
    void Update()
    {
        shotClock += Time.deltaTime;
        if(shotClock >= multiple){
            // Each shot resets the clock and draws a new interval, so every gap is random on its
            // own.
            shotClock = 0;
            multiple = Random.Range(3f,7f);
            Instantiate(bolt, new Vector2(transform.position.x,transform.position.y), Quaternion.identity);
        }
    }
}
