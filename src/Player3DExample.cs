/*
 * Each frame, joystick input moves the object across the XZ plane, and it faces along the
 * movement. Speed grows with the size of the input.
 */
using UnityEngine;

public class Player3DExample : MonoBehaviour
{
    public Joystick joystick;
    public float moveSpeed = 8f;

    private void Update()
    {
        Vector3 direction = Vector3.right * joystick.Horizontal + Vector3.forward * joystick.Vertical;

        if (direction != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(direction);
            transform.Translate(direction * moveSpeed * Time.deltaTime, Space.World);
        }
    }
}
