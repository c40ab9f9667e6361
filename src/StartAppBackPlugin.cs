using UnityEngine;
using StartApp;
public class StartAppBackPlugin : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartAppWrapper.loadAd();
    }

    // Update is called once per frame
    void Update()
    {
        // onBackPressed is passed the object's name; the app quits only when it returns false.
        if (Input.GetKeyUp(KeyCode.Escape) && !StartAppWrapper.onBackPressed(this.name))
        {
            exit();
        }
    }

    void exit()
    {
        Application.Quit();
    }

}
