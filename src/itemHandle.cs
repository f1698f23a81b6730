using UnityEngine;

/// <summary>
/// Has no behaviour; item pickup is handled in moveNeu.OnTriggerEnter.
/// </summary>
public class itemHandle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
