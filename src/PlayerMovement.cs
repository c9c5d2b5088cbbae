/*
 * Turns keyboard input into movement requests: Update reads the horizontal axis, jump key and
 * crouch key every frame and drives the animator, and FixedUpdate passes the latest values to the
 * PlayerController on each physics step.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public PlayerController controller;
    public Animator playerAnimator;

    public AudioSource jumpSound;

    public float runSpeed = 40f;
    public float horizontalMove = 0f;
    bool jump = false;
    bool crouch = false;

    // Update is called once per frame
    void Update()
    {
        // On a keyboard GetAxisRaw gives -1, 0 or 1, so with runSpeed 40, holding left yields -40
        // and the animator speed below gets 40.
        horizontalMove = Input.GetAxisRaw("Horizontal") * runSpeed;

        playerAnimator.SetFloat("speed", Mathf.Abs(horizontalMove));

        if (Input.GetKeyDown("space"))
        {
            jumpSound.Play();
            jump = true;
            playerAnimator.SetBool("isJumping", true);
        }

        if (Input.GetKeyDown("s"))
            crouch = true;
        else if (Input.GetKeyUp("s"))
            crouch = false;
    }

    public void OnLanding()
    {
        playerAnimator.SetBool("isJumping", false);
    }

    public void OnCrouching(bool isCrouching)
    {
        playerAnimator.SetBool("isCrouching", isCrouching);
    }

    void FixedUpdate()
    {
        // move the player and make the player frame independent
        controller.Move(horizontalMove * Time.fixedDeltaTime, crouch, jump);
        jump = false;
    }
}
