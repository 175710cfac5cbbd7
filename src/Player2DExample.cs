/*
 * Each physics step, joystick input moves the object across the XY plane and turns its up axis
 * toward the movement.
 */
using UnityEngine;

public class Player2DExample : MonoBehaviour
{
    public Joystick joystick;
    public float moveSpeed = 8f;

    private void FixedUpdate()
    {
        Vector3 direction = Vector3.right * joystick.Horizontal + Vector3.up * joystick.Vertical;

        // The object keeps its last facing when the stick is released.
        if (direction != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(Vector3.forward, direction);
            transform.Translate(direction * moveSpeed * Time.deltaTime, Space.World);
        }
    }
}
