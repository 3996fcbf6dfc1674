/*
 * Turns mouse motion into a first-person view: horizontal motion yaws the player body, and
 * vertical motion pitches this object locally, clamped so the view never passes straight up or
 * down. Start locks and hides the cursor, and a UI slider can call changeSens to rescale
 * sensitivity.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseLook : MonoBehaviour
{
    public Transform playerObject;
    public float mouseSensitivity;
    /// <summary>
    /// Accumulated pitch in degrees, kept within -90 to 90 every frame.
    /// </summary>
    private float xRotation = 0f;

    public Slider sensSlider;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    { 
        // Horizontal Input
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        // Vertical Input
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * 1.5f * Time.deltaTime;
        // Camera Rotation over the X axis 
        //  so as the mouse is moved upwards, the value is positive and we subtract... 
        xRotation -= mouseY;
        // .... This is how we account for inverted controls

        // Angle clamping, the top and the bottom clamps make the camera stay within an angle
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);

        // Rotate the player body on the Y axis with the mouse
        playerObject.Rotate(Vector3.up * mouseX);

        // Change the equation below to alter in which direction the camera is able to move on the Z axis
        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
    }

    public void changeSens()
    {
        // A slider value of 0.2 gives 200, and vertical look uses 1.5 times this.
        mouseSensitivity = sensSlider.value * 1000f;
    }
}
