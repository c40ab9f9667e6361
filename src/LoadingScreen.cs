using UnityEngine;

/// <summary>
/// Loading screen of the menu and the level: once shown, loads the gameplay scene (index 2).
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	void Start ()
    {
        Application.LoadLevel(2);
	}
}
