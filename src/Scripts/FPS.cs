/*
 * Writes an approximate frame rate to a text label ten times per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
    
    public Text textObj_fps;




    // Use this for initialization
    void Start()
    {
        InvokeRepeating ("SetText", 0.1f, 0.1f);
    }


    void SetText()
    {
        if (textObj_fps != null) 
        {
            // Example: timeScale 1 and deltaTime 0.02 give "FPS: 50". While paused at timeScale 0
            // it reads 0.
            textObj_fps.text = "FPS: " + (Time.timeScale / Time.deltaTime).ToString ("f0");
        	
        }
    }





}
