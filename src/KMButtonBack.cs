/*
 * Each frame, pressing Escape fires the click handlers of a Button on this same GameObject, if it
 * has one.
 */
using UnityEngine;
using UnityEngine.UI;

public class KMButtonBack : MonoBehaviour {
    
    // Update is called once per frame
    void Update ()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Button button = GetComponent<Button>();
            if (button != null)
            {
                button.onClick.Invoke();
            }
        }
    }
    
}
