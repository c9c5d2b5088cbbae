using UnityEngine;

/// <summary>
/// Health runs from 0 to 2; each boost flag is set at most once until resetStatus clears it.
/// </summary>
public class Status : MonoBehaviour
{
    public int health = 2;
    public bool isArmored = false;
    public bool isFast = false;
    public bool hasJump = false;

    public UIController u;
    public PlayerMovement playMove;
    public AudioSource[] sounds;
    public PlayerController playCont;

    // Start is called before the first frame update
    void Start()
    {
        // get ui controller
        u = GameObject.FindGameObjectWithTag("UIController").GetComponent<UIController>();
        // The order of the AudioSource components matters, since index 1 is played when armour
        // breaks.
        sounds = GameObject.FindGameObjectWithTag("SoundController").GetComponents<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public int getHealth()
    {
        return health;
    }

    public void resetStatus()
    {
        // Must match the cap of 2 in changeHealth and the two hearts in UIController.
        health = 2;
        isArmored = false;
        isFast = false;
        hasJump = false;
    }

    // called if a player finds an item
    public void changeHealth(char effect)
    {
        Debug.Log(health);
        if (effect == '+')
        {
            // Caps health at 2, so a heal at full health changes nothing but still refreshes the
            // UI.
            if (health < 2)
            {
                health++;
            }
        }
        else if (effect == '-')
        {
            // Only the object tagged GameController sets the shared flag, so hits on other Status
            // holders leave it unchanged.
            if (Manager.gotHitOnce == false && this.gameObject.tag == "GameController")
            {
                Manager.gotHitOnce = true;
            }
            health--;
            // Uses <= so a hit that takes health below zero still removes the object.
            if (health <= 0)
            {
                Manager.killObject(this.gameObject);
            }
        }
        // update ui
        u.updateUI("health");
    }

    /// <summary>
    /// Plays the sound for any holder, but only the player updates the armour icon.
    /// </summary>
    public void destoryArmor(bool player)
    {
        isArmored = false;
        sounds[1].Play();
        if (player)
        {
            u.updateUI("armorOFF");
        }
    }

    /// <summary>
    /// Unknown characters fall through the switch and do nothing.
    /// </summary>
    public void addEffect(char effect)
    {
        switch (effect)
        {
            // A poison pickup costs one health, the same as a hit.
            case 'p':
                changeHealth('-');
                break;
            case 'a':
                // We only want the player to get the armor effect once
                if (isArmored == false)
                {
                    isArmored = true;
                    // update ui
                    u.updateUI("armorON");
                }
                break;
            case 'f':
                // We only want the player to get the speed effect once
                if (isFast == false)
                {
                    isFast = true;
                    // update ui
                    u.updateUI("speed");

                    playMove = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
                    // Multiplies the current speed, so 40 becomes 54; the isFast guard stops
                    // repeat pickups from compounding it.
                    playMove.runSpeed = playMove.runSpeed * 1.35f;
                }
                break;
            case 'j':
                // We only want the player to get the jump effect once
                if (hasJump == false)
                {
                    hasJump = true;
                    // update ui
                    u.updateUI("jump");
                    playCont = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
                    playCont.changeJump();
                }
                break;
            case 'h':
                Manager.appleCount++;
                changeHealth('+');
                break;
        }
    }
}
