using UnityEngine;

/// <summary>
/// Moves the player's body for PlayerMovement: runs, jumps only from the ground, and tells
/// PlayerMovement when it lands and when crouching starts or ends.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public float jumpForce = 1000f;
    public bool grounded = false;
    public bool crouching = false;

    Rigidbody2D body;
    PlayerMovement movement;

    void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        movement = GetComponent<PlayerMovement>();
    }

    public void Move(float move, bool crouch, bool jump)
    {
        if (crouch != crouching)
        {
            crouching = crouch;
            movement.OnCrouching(crouch);
        }

        // The move is in units a frame step; x 10 gives units a second. Falls keep their speed.
        body.velocity = new Vector2(move * 10f, body.velocity.y);

        if (jump && grounded)
        {
            grounded = false;
            body.AddForce(new Vector2(0f, jumpForce));
        }
    }

    // Jump boots raise the force the way speed boots raise runSpeed.
    public void changeJump()
    {
        jumpForce = jumpForce * 1.35f;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Only solid ground below the player ends a jump or a fall.
        if (!grounded && collision.gameObject.transform.position.y < transform.position.y)
        {
            grounded = true;
            movement.OnLanding();
        }
    }
}
