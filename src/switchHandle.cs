/*
 * Marks a switch pressed when press is called, lowering it to y = 0.25 and turning it green, and
 * moveNeu polls pressed.
 */
using UnityEngine;

public class switchHandle : MonoBehaviour
{
    public bool pressed;
    // Start is called before the first frame update
    void Start()
    {
        pressed = false;
    }

    public void press()
    {
        pressed = true;
        transform.position = new Vector3(transform.position.x, 0.25f, transform.position.z);
        GetComponent<Renderer>().material.color = Color.green;
    }
    void Update()
    {
        
    }
}
