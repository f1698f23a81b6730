/*
 * Moves the camera each frame to the ball's position plus the inspector offset, after every Update
 * call in the frame.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform ball;
    private void Start()
    {
        ball = GameObject.Find("ball").transform;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public float smoothSpeed = 2f;
    void LateUpdate()
    {
        Vector3 newPosition = ball.position;
        // Pinning y to 1.5 keeps ball jumps from moving the camera up.
        newPosition.y = 1.5f;
        transform.position = newPosition + offset;
    }

    public Vector3 offset;
}
