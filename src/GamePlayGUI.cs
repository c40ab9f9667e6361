using UnityEngine;

/// <summary>
/// Scene-changing buttons: restart the current scene, or load build index 1 or 0.
/// </summary>
public class GamePlayGUI : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void GUIButton(string buttonName)
    {
        if (buttonName == "restart")
        {
            Application.LoadLevel(Application.loadedLevel);
        }
        if (buttonName == "home")
        {
            // Index 1 is the scene Splash also loads after its delay.
            Application.LoadLevel(1);
        }
        if (buttonName == "next")
        {
            Application.LoadLevel(0);
        }

    }
}
