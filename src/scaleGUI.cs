/*
 * At start, sets this object's x scale to the screen's width-to-height ratio, about 1.78 on
 * 1920×1080, and requests full screen.
 */
using UnityEngine;

public class scaleGUI : MonoBehaviour {
    float screenwidth;
    float screenheight;
    // Use this for initialization
    void Start()
    {

        screenwidth = Screen.width;
        screenheight = Screen.height;
        Screen.fullScreen = true;
        transform.localScale = new Vector3(screenwidth / screenheight, transform.localScale.y, transform.localScale.z);
    }
}
