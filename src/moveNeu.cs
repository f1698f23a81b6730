/*
 * Controls the player ball in the level. Start applies the saved ball material and the best time,
 * and finds the UI texts, sounds, switches s1–s3 and platforms d1–d3, hiding the platforms. Update
 * runs the timer and shows each platform once its switch's pressed flag is set. Update also
 * toggles a kinematic free-move mode with G, returns to Menu on R, and otherwise applies
 * directional forces and jumps. Triggers press switches and collect items. Touching "ende" with 30
 * items starts Win, which may save a new best time and loads Menu after 3 seconds. Ground contacts
 * are counted so isGrounded holds while any is touched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class moveNeu : MonoBehaviour
{
    public int collected;
    public Rigidbody rb;
    public float speed;
    public float jumpForce;

    public bool isGrounded;
    private int grounds;
    public int jumps;
    public bool god;

    private GameObject plat1, plat3, plat2, switch1, switch2, switch3;

    private TMP_Text collectedText;
    public bool moving;
    private TMP_Text currentText, bestText;
    private float currentTime, bestTime;

    AudioSource itemsound, switchsound, track, win;

    public Material pl2, pl3, rub;
    // Start is called before the first frame update
    void Start()
    {
        var rd = GetComponent<MeshRenderer>();
        if (PlayerPrefs.GetInt("ball") == 1)
        {
            rd.material = rub;
        }
        if (PlayerPrefs.GetInt("ball") == 2)
        {
            rd.material = pl2;
        }
        if (PlayerPrefs.GetInt("ball") == 3)
        {
            rd.material = pl3;
        }
        // A stored best time of 0, which is also what GetFloat returns when the key is missing,
        // means no record yet. Both Start and Win treat it that way.
        bestTime = PlayerPrefs.GetFloat("besttime");
        currentTime = 0f;

        itemsound = GameObject.Find("SFXItem").GetComponent<AudioSource>();
        track = GameObject.Find("track").GetComponent<AudioSource>();
        switchsound = GameObject.Find("switchsound").GetComponent<AudioSource>();
        win = GameObject.Find("win").GetComponent<AudioSource>();
        collectedText = GameObject.Find("collected").GetComponent<TMP_Text>();

        bestText = GameObject.Find("bestTime").GetComponent<TMP_Text>();
        currentText = GameObject.Find("currentTime").GetComponent<TMP_Text>();
        collected = 0;
        switch1 = GameObject.Find("s1");
        switch2 = GameObject.Find("s2");
        switch3 = GameObject.Find("s3");
        plat1 = GameObject.Find("d1");
        plat2 = GameObject.Find("d2");
        plat3 = GameObject.Find("d3");
        // Platforms start hidden, and Update activates each one after its switch has been pressed.
        plat1.SetActive(false);
        plat2.SetActive(false);
        plat3.SetActive(false);
        rb = GetComponent<Rigidbody>();
        jumps = 0;
        god = false;
        moving = false;
        if(PlayerPrefs.GetFloat("besttime") == 0)
        {
            bestText.text = "-";
        }
        else
        bestText.text = PlayerPrefs.GetFloat("besttime").ToString("F2");



    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("switch"))
        {
            // Switch objects must carry switchHandle. press sets the flag that Update polls to
            // show the matching platform.
            other.gameObject.GetComponent<switchHandle>().press();
        }

        if (other.gameObject.CompareTag("item"))
        {
            // The item plays its particles and is counted. It is then hidden and its collider
            // disabled, so it can't be collected again while the effect plays, and it is destroyed
            // after 3 s.
            other.gameObject.GetComponent<ParticleSystem>().Play();
            collectitem();
            other.gameObject.GetComponent<Renderer>().enabled = false;
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            Destroy(other.gameObject, 3f);
        }
    }

    IEnumerator Win()
    {
        track.Stop();
        win.Play();
        // Saves currentTime as the best when it beats the stored time or when none is stored (0).
        if (currentTime < PlayerPrefs.GetFloat("besttime") || PlayerPrefs.GetFloat("besttime") == 0)
        {
            PlayerPrefs.SetFloat("besttime", currentTime);
            bestText.text = PlayerPrefs.GetFloat("besttime").ToString("F2");

        }
        // The 3 second wait lets the win sound play before the menu loads.
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("Menu");

    }

    private void OnCollisionEnter(Collision collision)
    {
        // The goal counts only when collected is exactly 30.
        if (collision.gameObject.CompareTag("ende") && collected == 30)
        {
            StartCoroutine(Win());
        }
        // Goal pieces also count as ground and reset jumps. grounds tracks how many such contacts
        // are currently open.
        if (collision.gameObject.CompareTag("ground") || collision.gameObject.CompareTag("ende"))
        {
            jumps = 0;
            isGrounded = true;
            grounds++;
        }
    }

    /// <summary>
    /// Leaving the last ground or goal piece touched clears isGrounded, so rolling off an edge
    /// still allows a jump from the air.
    /// </summary>
    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("ground") || collision.gameObject.CompareTag("ende"))
        {
            // The decrement comes first. Touching two ground pieces and leaving one gives grounds
            // 1, so the ball is still grounded. Leaving the second gives 0, so isGrounded becomes
            // false.
            isGrounded = --grounds > 0;
        }
    }

    public void collectitem()
    {
        itemsound.Play();

        collected++;
        // Shows text such as "Collected: 7 / 30" and turns it green once 30 is reached.
        collectedText.text = "Collected: " + collected.ToString() + " / 30";
        if (collected >= 30)
        {
            collectedText.color = Color.green;
        }
    }


    // Update is called once per frame
    void Update()
    {
        // The timer counts from scene load, god mode included, and Win compares it with the best
        // time.
        currentTime += Time.deltaTime;

        currentText.text = currentTime.ToString("F2");
        // The activeSelf check makes each platform appear and play its sound only once.
        if (switch1.GetComponent<switchHandle>().pressed == true && plat1.activeSelf == false)
        {
            plat1.SetActive(true);
            switchsound.Play();
        }

        if (switch2.GetComponent<switchHandle>().pressed == true && plat2.activeSelf == false)
        {
            plat2.SetActive(true);
            switchsound.Play();
        }

        if (switch3.GetComponent<switchHandle>().pressed == true && plat3.activeSelf == false)
        {
            plat3.SetActive(true);
            switchsound.Play();
        }
        float moveHorizontal = Input.GetAxisRaw("Horizontal");
        float moveVertical = Input.GetAxisRaw("Vertical");
        // In god mode the kinematic body is moved directly: smoothed axis input at 50 units/s.
        // Holding E or Q moves the ball up or down at 60 units/s (2 × 30) and sideways at 45 (1.5
        // × 30).
        if (god == true)
        {

            Vector3 movement = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            rb.MovePosition(transform.position + movement * Time.deltaTime * 50f);
            if (Input.GetKey(KeyCode.E))
            {
                Vector3 movementUp = new Vector3(Input.GetAxis("Horizontal") * 1.5f, 2f, Input.GetAxis("Vertical") * 1.5f);
                rb.MovePosition(transform.position + movementUp * Time.deltaTime * 30f);

            }
            if (Input.GetKey(KeyCode.Q))
            {
                Vector3 movementDown = new Vector3(Input.GetAxis("Horizontal") * 1.5f, -2f, Input.GetAxis("Vertical") * 1.5f);
                rb.MovePosition(transform.position + movementDown * Time.deltaTime * 30f);

            }

        }

        // G toggles god mode. A kinematic body is not moved by forces or gravity, so only
        // MovePosition moves the ball.
        if (Input.GetKeyDown(KeyCode.G))
        {
            god = !god;

            if (god)
            {
                rb.isKinematic = true;
            }
            else rb.isKinematic = false;
        }
        // R returns to the menu in either mode, without saving a time.
        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene("Menu");
        }

        if (god == false)
        {
            
  



                // Each axis adds a fixed force of speed in its direction, regardless of how far
                // the stick is pushed, scaled to the frame's share of a physics step.
                if (Input.GetAxis("Horizontal") > 0)
            {
                // moving is read by dustmove to decide whether dust is emitted.
                moving = true;
            
            rb.AddForce(Vector3.right * speed * (Time.deltaTime / Time.fixedDeltaTime));
            }
            else if (Input.GetAxis("Horizontal") < 0)
            {
                moving = true;
                rb.AddForce(Vector3.left * speed * (Time.deltaTime / Time.fixedDeltaTime));

            }
            if (Input.GetAxis("Vertical") > 0)
            {
                moving = true;
                rb.AddForce(Vector3.forward * speed * (Time.deltaTime / Time.fixedDeltaTime));
            }
            else if (Input.GetAxis("Vertical") < 0)
            {
                moving = true;
                rb.AddForce(Vector3.back * speed * (Time.deltaTime / Time.fixedDeltaTime));

            }
            // moving is cleared only when both smoothed axes are exactly zero, so it stays true
            // briefly after the keys are released.
            if (Input.GetAxis("Horizontal") == 0 && Input.GetAxis("Vertical") == 0)
            {
                moving = false;
            }
            // Falling below y = -2 reloads the level, which resets the timer, the items and the
            // platforms.
            if (transform.position.y <= -2)
            {
                SceneManager.LoadScene("SampleScene");
            }
        Vector3 velocity = new Vector3(0, 0, 0);
        rb.velocity = velocity.normalized * speed + rb.velocity;

            // A grounded jump sets jumps to 1 and allows one more jump in the air. Leaving the
            // ground without jumping (jumps 0) also allows exactly one air jump. jumps 2 blocks
            // further jumps until a landing resets it.
            if (Input.GetButtonDown("Jump") && isGrounded)
            {
                isGrounded = false;
                jumps = 1;
                // Impulse applies jumpForce at once as a momentum change, independent of frame
                // time.
                rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
            }
            else if (Input.GetButtonDown("Jump") && isGrounded == false && jumps == 1)
            {


                rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
                jumps = 2;
            }
            else if (Input.GetButtonDown("Jump") && isGrounded == false && jumps == 0)
            {

                rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
                jumps = 2;
            }
        }
    }

    private void LateUpdate()
    {
    }
    private void FixedUpdate()
    {
    }
}
