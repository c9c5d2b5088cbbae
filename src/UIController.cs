/*
 * Keeps the HUD in step with the player's status by switching heart and power-up indicator objects
 * on or off in response to short command strings sent to updateUI.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    // health UI
    public static Status s;
    public GameObject heart1;
    public GameObject heart2;
    public GameObject jumpON;
    public GameObject jumpOFF;
    public GameObject armON;
    public GameObject armOFF;
    public GameObject speedON;
    public GameObject speedOFF;

    // Start is called before the first frame update
    void Start()
    {
        // s is static, so every UIController shares the Status found on the object tagged
        // GameController; the health case reads it, so Start must have run first.
        s = GameObject.FindGameObjectWithTag("GameController").GetComponent<Status>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void updateUI(string command)
    {
        switch (command)
        {
            case "health":
                // Get player health
                int num = s.getHealth();
                // get the ui from the script and check which heart to chane the opacity of
                switch (num)
                {
                    // Only heart2 is toggled here: health 2 shows it, 1 hides it, and any other
                    // value leaves both hearts as they are.
                    case 2:
                        heart2.SetActive(true);
                        break;
                    case 1:
                        heart2.SetActive(false);
                        break;
                }
                break;
            case "jump":
                jumpOFF.SetActive(false);
                jumpON.SetActive(true);
                break;
            case "armorON":
                armOFF.SetActive(false);
                armON.SetActive(true);
                break;
            case "armorOFF":
                armOFF.SetActive(true);
                armON.SetActive(false);
                break;
            case "speed":
                speedOFF.SetActive(false);
                speedON.SetActive(true);
                break;
            // Restores the starting look, with both hearts shown and each power-up back on its OFF
            // object.
            case "reset":
                heart2.SetActive(true);
                heart1.SetActive(true);
                armON.SetActive(false);
                armOFF.SetActive(true);
                jumpOFF.SetActive(true);
                jumpON.SetActive(false);
                speedON.SetActive(false);
                speedOFF.SetActive(true);
                break;
        }
    }
}
