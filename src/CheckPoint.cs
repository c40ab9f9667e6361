using UnityEngine;

/// <summary>
/// A level's checkpoint: when the player's car enters it, its position becomes the point where
/// GameDesign.Start respawns the player.
/// </summary>
public class CheckPoint : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Ourplayer")
        {
            GameDesign.isCheckPointCollected = true;
            GameDesign.CheckPointsx = transform.position.x;
            GameDesign.CheckPointsy = transform.position.y;
            GameDesign.CheckPointsz = transform.position.z;
        }
    }
}
