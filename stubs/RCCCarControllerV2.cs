// Stand-in for the car-controller asset on each car: no driving physics, only the control that
// MissionFail takes away from the player.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;

    public void MissionFail()
    {
        canControl = false;
        print(name + ": control taken from the player");
    }
}
