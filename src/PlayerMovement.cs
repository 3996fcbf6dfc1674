/*
 * Moves a CharacterController each frame in two passes: first input along the body's right and
 * forward axes scaled by speed, then a vertical velocity that jumps raise and gravity pulls down.
 * isSprinting comes from comparing speed with normalSpeed and checking grounding.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{


    [Header("Movement")]
    public float speed;
    public float sprintSpeedMultiplier;
    public float normalSpeed;
    public bool isSprinting;
    public float jumpHeight;
    public Vector3 velocity;
    public bool isGrounded;
    /// <summary>
    /// Must be negative, because jumping takes the square root of jumpHeight * -2 * gravity, so
    /// jumpHeight 1 with gravity -9.81 gives about 4.43 upward.
    /// </summary>
    public float gravity;

    [Header("Stamina")]
    public Slider staminaBar;
    public float staminaWasteSpeed;
    public float staminaChargeSpeed;
    public float jumpCost;
    public bool staminaValMin;
    public bool staminaEmptied;

    // Update is called once per frame
    void Update()

    {
        

        // Fetched every frame, so the object needs a CharacterController.
        CharacterController cController = GetComponent<CharacterController>();

        // Check if the player is grounded
        isGrounded = cController.isGrounded;

        
        // Checking velocity.y < 0 leaves a fresh jump untouched, and the small downward value
        // keeps the controller pressed to the ground.
        if (isGrounded && velocity.y < 0)
        {
            // Stop descending to the ground if the player touches it
            velocity.y = -2f;
        }

        if (speed == normalSpeed || isGrounded == false)
        {
            // So that the player can't sprint mid air
            isSprinting = false;
        }

        if(speed > normalSpeed && isGrounded)
        {
            isSprinting = true;
        }


        // Horizontal Input
        float x = Input.GetAxis("Horizontal");
        // Vertical Input
        float z = Input.GetAxis("Vertical");
        // Plus the player moves in the direction of it's facing
        Vector3 move = transform.right * x + transform.forward * z;

        // Movement according to the inputs
        cController.Move(move * speed * Time.deltaTime);

        // Player jumping
        if (Input.GetButtonDown("Jump") && isGrounded)
        {
            // v = Sqrt(height * -2 * gravity)
            velocity.y = Mathf.Sqrt(jumpHeight * -2f * gravity);
        }

        // Gravity impact over time
        velocity.y += gravity * Time.deltaTime;

        // Movement
        cController.Move(velocity * Time.deltaTime);
    }
}
