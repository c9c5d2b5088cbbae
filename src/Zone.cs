/*
 * Fills one rectangular piece of the level with a random set of enemy and pickup prefabs when it
 * starts, and remembers what it chose and where. createObjects picks how many slots to fill and
 * rolls a type for each slot. Manager.checkLevel decides whether that type is allowed, and
 * switchObject rerolls when it is not. Every chosen prefab is then placed at a random point in the
 * zone. resetZone replays the stored prefabs and positions, so createObjects must have run first.
 */
using UnityEngine;

public class Zone : MonoBehaviour
{
    /// <summary>
    /// Values are numbered 0 to 8 in this order, and the random rolls below cast plain integers to
    /// them, so reordering entries changes which prefabs can be picked.
    /// </summary>
    public enum Objects
    {
        goblin_b, 
        goblin_a, 
        goblin_r,
        boots_s, 
        boots_j, 
        boots_a, 
        apple_h, 
        apple_p,
        Empty
    };

    public Objects[] objectList;

    // Array of all possible Objects
    public GameObject goblin_b;
    public GameObject goblin_a;
    public GameObject goblin_r;
    public GameObject boots_s;
    public GameObject boots_j;
    public GameObject boots_a;
    public GameObject apple_h;
    public GameObject apple_p;

    // Array to keep track of what instantiated in this part of the level
    public GameObject[] spawnedObjects;
    public float numObjects;
    public int objLim;
    public bool isStatic = false;

    /// <summary>
    /// Holds one position per slot of spawnedObjects, matched by index, so resetZone can put each
    /// prefab back where it first appeared.
    /// </summary>
    public Vector2[] objPos;

    // Start is called before the first frame update
    void Start()
    {
        createObjects();
    }

    public void createObjects()
    {
        // generate a random number to determine how many of each Objects to add
        numObjects = Random.Range(1f, objLim);
        // Both arrays have objLim slots, but the loop below fills only the first ones. For
        // example, objLim 5 and numObjects 3.2 run i from 0 to 3, so four slots get prefabs and
        // the last stays null.
        spawnedObjects = new GameObject[objLim];
        objPos = new Vector2[objLim];
        Objects o;

        // Loop goes from 0 to numObjects
        for (int i = 0; i < numObjects; i++)
        {
            // The integer overload excludes its upper bound, so this yields 0 to 7, one of the
            // eight goblin, boots and apple values.
            o = (Objects)Random.Range(0, 8);
            // Does not choose Empty
            if (o == Objects.Empty)
            {
                while(o == Objects.Empty)
                {
                    o = (Objects)Random.Range(0, 8);
                }
            }
            switch (o)
            {
                // Each case follows the same rule: if Manager.checkLevel accepts the tag, the
                // matching prefab fills slot i directly; otherwise switchObject rerolls and fills
                // the slot itself.
                case Objects.goblin_a:
                    if(!Manager.checkLevel("goblin_a")){
                        switchObject(o,"goblin_a", i);
                    } else {
                        spawnedObjects[i] = goblin_a;
                    }
                    break;
                case Objects.goblin_b:
                    if(!Manager.checkLevel("goblin_b")) {
                        switchObject(o,"goblin_b", i);
                    } else {
                        spawnedObjects[i] = goblin_b;
                    }
                    break;
                case Objects.goblin_r:
                    if(!Manager.checkLevel("goblin_r")) {
                        switchObject(o,"goblin_r", i);
                    } else {
                        spawnedObjects[i] = goblin_r;
                    }
                    break;
                case Objects.boots_a:
                    if(!Manager.checkLevel("boots_a")) {
                        switchObject(o,"boots_a", i);
                    } else {
                        spawnedObjects[i] = boots_a;
                    }
                    break;
                case Objects.boots_s:
                    if(!Manager.checkLevel("boots_s")) {
                        switchObject(o,"boots_s", i);
                    } else {
                        spawnedObjects[i] = boots_s;
                    }
                    break;
                case Objects.boots_j:
                    if(!Manager.checkLevel("boots_j")) {
                        switchObject(o,"boots_j", i);
                    } else {
                        spawnedObjects[i] = boots_j;
                    }
                    break;
                case Objects.apple_h:
                    if(!Manager.checkLevel("apple_h")) {
                        switchObject(o,"apple_h", i);
                    } else {
                        spawnedObjects[i] = apple_h;
                    }
                    break;
                case Objects.apple_p:
                    if(!Manager.checkLevel("apple_p"))
                    {
                        switchObject(o,"apple_p", i);
                    } else {
                        spawnedObjects[i] = apple_p;
                    }
                    break;
                default:
                    switchObject(o,"Empty", i);
                    break;
            }
        }

        // get the area of the map piece
        Vector2 zoneSpawnPos = transform.position;
        // Half the scale gives the zone's half-extents, so a zone at (10, 0) with scale (4, 2)
        // spawns at x from 8 to 12 and y from 0 to 1, only above its centre.
        Vector2 maxDist = transform.localScale / 2;

        // randomly set a place to spawn the object
        int index = 0;
        foreach (GameObject spawn in spawnedObjects)
        {
            // set a random x and y using the area of the map piece
            Vector2 spawnOffset = new Vector2(Random.Range(-maxDist.x, maxDist.x), Random.Range(0, maxDist.y));
            // spawn the object at the spawned point based on the localScale
            Vector2 coordinates = zoneSpawnPos + spawnOffset;
            // A position is recorded for every slot, null or not, so index stays aligned with
            // spawnedObjects.
            objPos[index] = coordinates;
            index++;
            if (spawn != null)
            {
                Instantiate(spawn, coordinates, Quaternion.identity);
            }
            Debug.Log(index);
        }
    }

    /// <summary>
    /// Instantiates fresh copies at the stored positions without rolling again; index advances for
    /// empty slots too, so each prefab stays paired with its position.
    /// </summary>
    public void resetZone()
    {
        int index = 0;
        foreach (GameObject spawn in spawnedObjects)
        {
            if (spawn != null)
            {
                Instantiate(spawn, objPos[index], Quaternion.identity);
            }
            index++;
        }
    }

    /// <summary>
    /// t and tag are local copies, so rerolling here changes nothing in createObjects; the loop
    /// keeps rolling until Manager.checkLevel accepts the current tag, then slot i gets that type's
    /// prefab.
    /// </summary>
    public void switchObject(Objects t, string tag, int i)
    {
        while (!Manager.checkLevel(tag))
        {
            // Random.Range(0, 7) yields 0 to 6, so rerolls land on goblin_b through apple_h and
            // never on apple_p.
            t = (Objects)Random.Range(0, 7);
            if (t == Objects.Empty)
            {
                while (t == Objects.Empty)
                {
                    t = (Objects)Random.Range(0, 3);
                }
            }
            switch (t)
            {
                case Objects.goblin_b:
                    tag = "goblin_b";
                    break;
                case Objects.goblin_a:
                    tag = "goblin_a";
                    break;
                case Objects.goblin_r:
                    tag = "goblin_r";
                    break;
                case Objects.boots_s:
                    tag = "boots_s";
                    break;
                case Objects.boots_a:
                    tag = "boots_a";
                    break;
                case Objects.boots_j:
                    tag = "boots_j";
                    break;
                case Objects.apple_h:
                    tag = "apple_h";
                    break;
                case Objects.apple_p:
                    tag = "apple_p";
                    break;
            }
        }
        switch (t) 
        {
            case Objects.goblin_b:
                spawnedObjects[i] = goblin_b;
                break;
            case Objects.goblin_a:
                spawnedObjects[i] = goblin_a;
                break;
            case Objects.goblin_r:
                spawnedObjects[i] = goblin_r;
                break;
            case Objects.boots_s:
                spawnedObjects[i] = boots_s;
                break;
            case Objects.boots_a:
                spawnedObjects[i] = boots_a;
                break;
            case Objects.boots_j:
                spawnedObjects[i] = boots_j;
                break;
            case Objects.apple_h:
                spawnedObjects[i] = apple_h;
                break;
            case Objects.apple_p:
                spawnedObjects[i] = apple_p;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
