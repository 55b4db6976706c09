/*
 * Sets the attached camera's orthographic size once at start. The size comes from the screen's
 * width-to-height ratio, rounded to two decimals and matched against ranges and exact values; any
 * other ratio falls back to 5.
 */
using UnityEngine;  

public class AspectCam : MonoBehaviour
{

    void Start()
    {
        EnableCamera();
    }
    private void EnableCamera()
    {
        float aspectRatio = (float)Screen.width / Screen.height;
        // Rounding to hundredths lets the exact-equality branches below match. For example,
        // 1920x1080 gives 1.7777…, which rounds to 1.78 and selects size 5.
        float resultAspect = Mathf.Round(aspectRatio * 100.0f) / 100.0f;
        if (resultAspect > 2.1f && resultAspect < 2.3f)
        {
            GetComponent<Camera>().orthographicSize = 4.14f;
        }
        else if (resultAspect > 2.01 && resultAspect < 2.09)
        {
            GetComponent<Camera>().orthographicSize = 4.17f;
        }
        else if (resultAspect == 1.78f)
        {
            GetComponent<Camera>().orthographicSize = 5;
        }

        else if (resultAspect == 1.71f)
        {
            GetComponent<Camera>().orthographicSize = 5.24f;
        }

        else if (resultAspect == 1.67f)
        {
            GetComponent<Camera>().orthographicSize = 5.38f;
        }
        else if (resultAspect == 1.6f)
        {
            GetComponent<Camera>().orthographicSize = 5.58f;
        }
        else if (resultAspect == 1.5f)
        {
            GetComponent<Camera>().orthographicSize = 6f;
        }
        else if (resultAspect == 1.33f)
        {
            GetComponent<Camera>().orthographicSize = 6.74f;
        }
        else
        {
            GetComponent<Camera>().orthographicSize = 5;
        }


    }
}
