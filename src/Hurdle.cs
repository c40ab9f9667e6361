/*
 * Lets other code make this object passable or solid by switching its BoxCollider off or on
 * through two public methods.
 */
using UnityEngine;

public class Hurdle : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void EventHurdleon()
    {

        gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    public void EventHurdleoff()
    {

        gameObject.GetComponent<BoxCollider>().enabled = false;
    }
}
