/*
 * Drives a dust particle effect under the ball. It emits only while moveNeu reports the ball both
 * moving and grounded, and it stays 0.5 units below the ball.
 */
using UnityEngine;

public class dustmove : MonoBehaviour
{
    private GameObject ball;
    private ParticleSystem ps;
    private void Start()
    {
        ball = GameObject.Find("ball");
        ps = GetComponent<ParticleSystem>();
    }
    // Update is called once per frame
    void Update()
    {
        if (ball.GetComponent<moveNeu>().moving && ball.GetComponent<moveNeu>().isGrounded)
        {
            // Play is called only when not already emitting, so the effect isn't restarted every
            // frame.
            if (!ps.isEmitting)
            {
                ps.Play();
            }
        }
        else
        {
            ps.Stop();
        }

        transform.position = ball.transform.position - new Vector3(0, 0.5f, 0);
        
    }
}
