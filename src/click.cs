/*
 * Runs a menu button that picks the ball variant and starts the level. Start must run first,
 * because it looks up the three choice buttons and both sound sources that every later call uses.
 * ButtonHandle stores the choice (1 to 3) under the PlayerPrefs key "ball" and greys the chosen
 * button. Hovering tints this object's RawImage through the mouse flag. Clicking loads
 * SampleScene, and moveNeu.Start reads the stored choice back to pick the ball's material.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class click : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler

{
    AudioSource select;
    AudioSource select2;

    public bool mouse;

    private Button ball1;
    private Button ball2;
    private Button ball3;
    public int selected;

    void Start()
    {
        selected = 1;

        ball1 = GameObject.Find("ball1").GetComponent<Button>();
        ball2 = GameObject.Find("ball2").GetComponent<Button>();
        ball3 = GameObject.Find("ball3").GetComponent<Button>();
        // Greys (HSV value 0.55) the button matching the saved choice. With no saved key, GetInt
        // returns 0, so no button is greyed.
        if (PlayerPrefs.GetInt("ball") == 1)
        {
            ball1.gameObject.GetComponent<Image>().color = Color.HSVToRGB(0, 0, 0.55f);
        }
        if (PlayerPrefs.GetInt("ball") == 2)
        {
            ball2.gameObject.GetComponent<Image>().color = Color.HSVToRGB(0, 0, 0.55f);
        }
        if (PlayerPrefs.GetInt("ball") == 3)
        {
            ball3.gameObject.GetComponent<Image>().color = Color.HSVToRGB(0, 0, 0.55f);
        }
        select = GameObject.Find("SFXSelect").GetComponent<AudioSource>();
        select2 = GameObject.Find("SFXSelect2").GetComponent<AudioSource>();
        mouse = false;
    }

    /// <summary>
    /// The tag of the passed object decides the choice: b1, b2 or b3 saves it, plays the select
    /// sound, greys that button and resets the other two to white (value 1). An object with none of
    /// these tags changes nothing.
    /// </summary>
    public void ButtonHandle(GameObject pressed)
    {
        if (pressed.CompareTag("b1"))
        {
            PlayerPrefs.SetInt("ball", 1);
            select.Play();
            ball1.gameObject.GetComponent<Image>().color = Color.HSVToRGB(0,0,0.55f);
            selected = 1;
            ball2.gameObject.GetComponent<Image>().color = Color.HSVToRGB(0, 0, 1);
            ball3.gameObject.GetComponent<Image>().color = Color.HSVToRGB(0, 0, 1);
        }

        if (pressed.CompareTag("b2"))
        {
            PlayerPrefs.SetInt("ball", 2);
            select.Play();
            ball2.gameObject.GetComponent<Image>().color = Color.HSVToRGB(0, 0, 0.55f);
            selected = 2;
            ball1.gameObject.GetComponent<Image>().color = Color.HSVToRGB(0, 0, 1);
            ball3.gameObject.GetComponent<Image>().color = Color.HSVToRGB(0, 0, 1);
        }

        if (pressed.CompareTag("b3"))
        {
            PlayerPrefs.SetInt("ball", 3);
            select.Play();
            ball1.gameObject.GetComponent<Image>().color = Color.HSVToRGB(0, 0, 1);
            ball2.gameObject.GetComponent<Image>().color = Color.HSVToRGB(0, 0, 1);
            ball3.gameObject.GetComponent<Image>().color = Color.HSVToRGB(0, 0, 0.55f);

            selected = 3;
        }
    }

    /// <summary>
    /// Hovering plays the select sound and sets mouse, which Update turns into a grey tint.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        select.Play();
        mouse = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        mouse = false;
    }

    /// <summary>
    /// Any click on this object plays select2 and loads SampleScene, whatever ball is chosen.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        select2.Play();
        SceneManager.LoadScene("SampleScene");
    }


    // Update is called once per frame
    void Update()
    {
        // Rewrites the RawImage colour every frame: 150 of 255 on each channel while hovered, full
        // white otherwise.
        if (mouse)
        {
            GetComponent<RawImage>().color = new Color32(150, 150, 150, 255);

        }
        else
        {
            GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);

        }
    }

}
