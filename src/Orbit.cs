/*
 * Keeps an object orbiting a target. Each late update turns the stored offset about the world up
 * axis by mouse Y input times turnSpeed. It then places the object at the target plus that offset
 * and aims it at the target.
 */
using UnityEngine;

public class Orbit : MonoBehaviour
{
    public Transform player;          // Character Transform
    private Vector3 offsetX;
    private Vector3 offsetY;

    public float turnSpeed = 4.0f;
    public float height = 1.0f;
    public float distance = 2.0f;

    // Use this for initialization
    void Start()
    {
        offsetX = new Vector3(0, height, distance);
        offsetY = new Vector3(0, 0, distance);
    }
    void LateUpdate()
    {
        // For example, a Mouse Y of 0.5 with turnSpeed 4 turns the offset 2 degrees this frame.
        offsetX = Quaternion.AngleAxis(Input.GetAxis("Mouse Y") * turnSpeed, Vector3.up) * offsetX;
        offsetY = Quaternion.AngleAxis(Input.GetAxis("Mouse Y") * turnSpeed, Vector3.right) * offsetY;
        transform.position = player.position + offsetX;
        transform.LookAt(player.position);
    }
}
