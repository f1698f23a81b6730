/*
 * Rolls a physics ball from input and reloads the scene after a fall below y = -2. Update applies
 * axis forces, a ground jump and one air jump, then caps the speed. Touching a "ground"-tagged
 * object restores isGrounded and clears the jump count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class move : MonoBehaviour
{
   public bool isGrounded;
    private Rigidbody rb;
    public int jumps;
    public float maxVelocity = 2;
    float sqrMaxVelocity;



    void Start()
    {
        
        isGrounded = true;
        jumps = 0;
        rb = GetComponent<Rigidbody>();
        sqrMaxVelocity = maxVelocity * maxVelocity;

    }

    private void FixedUpdate()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("ground"))
        {
            isGrounded = true;
            jumps = 0;
        }
    }

    // Update is called once per frame

    void Update()
    {

        if(transform.position.y <= -2)
        {
            SceneManager.LoadScene("SampleScene");
        }
        float moveVertical = Input.GetAxisRaw("Vertical");
        float moveHorizontal = Input.GetAxisRaw("Horizontal");
        Vector3 move = new Vector3(moveHorizontal, 0, moveVertical);
        // Scaling by deltaTime / fixedDeltaTime makes per-frame forces add up like one per physics
        // step. At 60 fps with 0.02 s steps, each frame applies about 0.83 of the input.
        rb.AddForce(move * (Time.deltaTime / Time.fixedDeltaTime));
        
        if (Input.GetButtonDown("Jump") && isGrounded)
        {
            isGrounded = false;
            jumps++;
            // The first jump (700) needs isGrounded. A second, weaker one (500) is allowed once in
            // the air while jumps is 1.
            Vector3 jump = new Vector3(0.0f, 700, 0.0f);

            rb.AddForce(jump);
        }
        else if (Input.GetButtonDown("Jump") && isGrounded == false && jumps == 1)
        {
            jumps++;
            Vector3 jump = new Vector3(0.0f, 500, 0.0f);

            rb.AddForce(jump, ForceMode.Force);
        }
        var velocity = rb.velocity;

        // When squared speed exceeds maxVelocity², x and z become the direction times maxVelocity
        // and y is kept. With maxVelocity 2, velocity (3, 0, 4) becomes (1.2, 0, 1.6).
        if (velocity.sqrMagnitude > sqrMaxVelocity && isGrounded)
          {
            Vector3 clamped = velocity.normalized;
            clamped.x *= maxVelocity;
            clamped.y = rb.velocity.y;
            clamped.z *= maxVelocity;
            rb.velocity = clamped;

          }
        if (velocity.sqrMagnitude > sqrMaxVelocity && isGrounded == false)
        {
            Debug.Log("ja");
            Vector3 clamped = velocity.normalized;
            clamped.x *= maxVelocity;
            // In the air, falling speed is kept while upward speed is capped like x and z.
            if( rb.velocity.y < 0)
            clamped.y = rb.velocity.y;
            else clamped.y *= maxVelocity;
            clamped.z *= maxVelocity;
            rb.velocity = clamped;

        }

    }
}
