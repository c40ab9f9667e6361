using UnityEngine;

/// <summary>
/// Splash: after 8 seconds loads scene index 1.
/// </summary>
public class Splash : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        Invoke("Up", 8f);
	}
	
	void Up ()
    {
        Application.LoadLevel(1);
	}
}
