/*
 * Drives level progression and player respawn through static state that other scripts share. Each
 * frame it updates the time and death labels. When the current Level reports completion, it
 * retunes setDiff from that level's result and calls nextLevel. After killObject sets noPlayer,
 * Update resets the status, traps, enemies, items and zones of the current level and respawns the
 * player. checkLevel answers whether a tagged object may appear, based on setDiff, level index,
 * deaths and pickups.
 */
using UnityEngine;
using UnityEngine.UI;
public class Manager : MonoBehaviour
{
    public Level[] levels;
    public GameObject endScreen;
    
    /// <summary>
    /// Static fields are reached through the class, so killObject and checkLevel use them without
    /// an instance. Start zeroes most of them.
    /// </summary>
    public static int numDeaths;
    public static int currLevel;
    public Status playStatus;
    public static int appleCount;
    public static int trapCount;
    public UIController UI;
    public Text deathText;
    public Text levelText;
    public Text timer;
    public Text totalTimetext;
    public Text totalDeathtext;
    public Text setDiffText;
    public static int min;
    public static float totalTime;
    public static float setDiff;
    public static bool noPlayer;

    /// <summary>
    /// Its inspector value seeds setDiff in Start. After that, Update copies setDiff back into it
    /// every frame, and other scripts read it in their own Start.
    /// </summary>
    public float debugSetDiff;

    public static bool gotHitOnce;

    public static GameObject[] traps;
    public int resetCount;
    // Start is called before the first frame update
    void Start()
    {
        playStatus = GameObject.FindGameObjectWithTag("GameController").GetComponent<Status>();
        gotHitOnce = false;
        traps = GameObject.FindGameObjectsWithTag("Trap");

        currLevel = 0;
        numDeaths = 0;
        appleCount = 0;
        trapCount = 0;
        resetCount = 0;
        setDiff = debugSetDiff;
        noPlayer = false;
        UI = GameObject.FindGameObjectWithTag("UIController").GetComponent<UIController>();
        // This activates the first level and collects traps again, because tag searches do not
        // find objects in inactive hierarchies.
        if(!levels[currLevel].gameObject.activeSelf){
            levels[currLevel].gameObject.SetActive(true);
            traps = GameObject.FindGameObjectsWithTag("Trap");
        }
    }

    
    // Update is called once per frame
    void Update()
    {
        debugSetDiff = setDiff;
        Debug.Log(setDiff);
        totalTime += Time.deltaTime;
        // Once seconds reach 60, they restart at zero and min goes up. For example, min 2 and
        // totalTime 12.3 display as "2 m 12 s".
        if(totalTime >= 60f){
            totalTime = 0;
            min++;
        }
        levelText.text = (currLevel + 1).ToString();
        timer.text = min.ToString() + " m "+ totalTime.ToString("00") + " s ";
        deathText.text = (numDeaths).ToString();

        if(currLevel < levels.Length && levels[currLevel] != null && levels[currLevel].getComplete()){
            //all level will have all the data required to chnane the global variables
            Debug.Log(levels[currLevel].actDiffCalc());
            // The new setting mirrors the level's deviation around its expected value. expecDiff
            // 100 and actDiff 111 give 100 + (100 - 111) = 89, so slower play with more deaths
            // lowers difficulty.
            setDiff = levels[currLevel].getExpecDiff() + (levels[currLevel].getExpecDiff() - levels[currLevel].actDiffCalc());
            nextLevel();
        }
        if(noPlayer){
            playStatus.resetStatus();
            UI.updateUI("reset");

            trapCount = 0;
            // The loop stops at the first destroyed trap, so any traps after it are not reset in
            // this pass.
            foreach(GameObject t in traps){
                if(t != null){
                    t.gameObject.GetComponent<FallingTrap>().resetTrap(true);
                }else{
                    break;
                }
            }
            GameObject[] ene = GameObject.FindGameObjectsWithTag("Enemy");
            GameObject[] items = GameObject.FindGameObjectsWithTag("Item");
            foreach(GameObject e in ene){
                Destroy(e);
            }
            foreach(GameObject i in items){
                Destroy(i);
            }
            foreach(Zone z in levels[currLevel].zones){
                z.resetZone();
            }
            noPlayer = false;
            Debug.Log(noPlayer);
            // The level's own death count feeds the offset in actDiffCalc.
            levels[currLevel].deathCount++;
            levels[currLevel].resetPlayer();
        }
    }

    public int currentLevel(){
        return currLevel;
    }
    /// <summary>
    /// Removes the player, enemies and items, deactivates the current level and activates the next
    /// one. Each held jump, armor or speed flag is cleared and passed again to addEffect with its
    /// letter.
    /// </summary>
    public void nextLevel(){
        
        if(currLevel < levels.Length){
            GameObject playerRef = GameObject.FindGameObjectWithTag("Player");
            GameObject[] enemRef = GameObject.FindGameObjectsWithTag("Enemy");
            GameObject[] itemRef = GameObject.FindGameObjectsWithTag("Item");
            Destroy(playerRef);
            foreach(GameObject e in enemRef){
                Destroy(e);
            }
            foreach(GameObject i in itemRef){
                Destroy(i);
            }
            levels[currLevel].gameObject.SetActive(false);
            currLevel++;

            if(currLevel < levels.Length && levels[currLevel] != null){
                levels[currLevel].gameObject.SetActive(true);
            }

            // This runs only after resetGame has been called at least once. On the first run
            // through, the branch is skipped.
            if(resetCount >= 1 && currLevel < levels.Length && levels[currLevel] != null){
                levels[currLevel].resetPlayer();
                foreach(Zone z in levels[currLevel].zones){
                    if(z != null){
                        z.createObjects();
                    }
                    
                }
            }
            traps = GameObject.FindGameObjectsWithTag("Trap");
            if(playStatus.hasJump){
                playStatus.hasJump = false;
                playStatus.addEffect('j');
            }
            if(playStatus.isArmored){
                playStatus.isArmored = false;
                playStatus.addEffect('a');
            }
            if(playStatus.isFast){
                playStatus.isFast = false;
                playStatus.addEffect('f');
            }
        }

        // Reaching index 15 ends the run: music stops, the remaining actors are removed and the
        // end screen shows totals and the final setDiff.
        if(currLevel >= 15){
            AudioSource back = GetComponent<AudioSource>();
            back.Stop();
            GameObject playerRef = GameObject.FindGameObjectWithTag("Player");
            GameObject[] enemRef = GameObject.FindGameObjectsWithTag("Enemy");
            GameObject[] itemRef = GameObject.FindGameObjectsWithTag("Item");
            Destroy(playerRef);
            foreach(GameObject e in enemRef){
                Destroy(e);
            }
            foreach(GameObject i in itemRef){
                Destroy(i);
            }
            if(currLevel < levels.Length && levels[currLevel] != null){
                levels[currLevel].gameObject.SetActive(false);
            }
            totalDeathtext.text = numDeaths.ToString();
            totalTimetext.text =  min.ToString() + " m " + totalTime.ToString("00") + " s ";
            setDiffText.text = setDiff.ToString("000");
            endScreen.SetActive(true);
        }
    }

    /// <summary>
    /// Restarts from level 0 by clearing per-level stats and global counters and setting setDiff
    /// back to 100. It also bumps resetCount, so later nextLevel calls respawn the player and
    /// refill zones.
    /// </summary>
    public void resetGame(){
        endScreen.SetActive(false);
        AudioSource back = GetComponent<AudioSource>();
        resetCount++;
        foreach(Level l in levels){
            if(l != null){
                l.isComplete = false;
                l.deathCount = 0;
                l.timer = 0;
            }
        }
        numDeaths = 0;
        min = 0;
        totalTime = 0;
        setDiff = 100f;
        appleCount = 0;
        currLevel = 0;
        levels[currLevel].gameObject.SetActive(true);
        levels[currLevel].resetPlayer();

        back.Play();
    }

    /// <summary>
    /// Given the GameController or the player, this counts a death, destroys the player and sets
    /// noPlayer. Any other object is destroyed unless it is a platform or a moving platform.
    /// </summary>
    public static void killObject(GameObject x){
        if(x.gameObject.tag == "GameController"){
            numDeaths++;
            GameObject playerRef = GameObject.FindGameObjectWithTag("Player");
            Destroy(playerRef);
            noPlayer = true;
        }else if(x.gameObject.tag == "Player"){
            numDeaths++;
            noPlayer = true;
            Destroy(x);
        }else{
            if(x.tag != "Platform" && x.tag != "MovingPlat"){
                Destroy(x);
            }
        }
    }

    /// <summary>
    /// Unknown tags log a message and return true. For example, with setDiff 130, goblin_a is
    /// allowed and goblin_r is blocked.
    /// </summary>
    public static bool checkLevel(string tag){
        bool result = true;

        switch (tag){
            case "goblin_a":
                if(setDiff < 125f){
                    result = false;
                }
                break;
            case "goblin_b":
                //if nothing is required, return true
                break;

            case "goblin_r":
                if(setDiff < 135f){
                    result = false;
                }
                break;

            case "boots_a":
                // This is blocked in the first two levels only while deaths are at most 4, so five
                // deaths unlock it early.
                if((currLevel < 2) && numDeaths <= 4){
                    result = false;
                }
                break;

            case "boots_s":
                if(currLevel < 2){
                    result = false;
                }
                break;

            case "boots_j":
                if(currLevel < 2){
                    result = false;
                }
                break;

            case "apple_h":
                if(!gotHitOnce){
                    result = false;
                }
                break;

            case "apple_p":
                if(appleCount < 1){
                    result = false;
                }
                break;

            default:
                Debug.Log("No Object Selected");
                break;
        } 

    return result;
    }

}
