/*
 * Each frame, pressing Escape logs a message and asks the application to quit.
 */
using UnityEngine;

public class KMButtonQuit : MonoBehaviour {

    void Update ()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Quit Button");
            Application.Quit();
        }
    }
    
}
