using UnityEngine;

/// <summary>
/// Orthographic touch camera: one finger pans; two fingers pan, pinch-zoom and rotate around their
/// midpoint.
/// </summary>
public class TouchCamera : MonoBehaviour
{
    // storage for [0]: last position of touch 0;
    // and [1]: last position of touch 1.
    private Vector2 oldTouchVector;
    private float oldTouchDistance;
    /// <summary>
    /// Null means no touch is tracked in that slot, so the next frame only records a position
    /// rather than moving.
    /// </summary>
    private Vector2?[] oldTouchPositions = {
		null,
		null
	};

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 0)
        {
            // if no touches, cancel the last positions
            oldTouchPositions[0] = null;
            oldTouchPositions[1] = null;
            // note that if you need your touch vectors to be synchronized
            // between scripts, you need to cancel them somewhere else
        }
        else if (Input.touchCount == 1)
        {
            // if the touch is new, set the position
            // this allows swapping from 2 touches to 1,
            // by "catching" the touch that you are releasing
            // and not creating a large delta.
            if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
            {
			oldTouchPositions[0] = Input.GetTouch(0).position;
			oldTouchPositions[1] = null;
            }
            else
            {
                // now you can use the value, since you already used
                // it before creating a new position
                Vector2 newTouchPosition = Input.GetTouch(0).position;

                // get the difference
                transform.position += transform.TransformDirection((Vector3)((oldTouchPositions[0] - newTouchPosition) * GetComponent<Camera>().orthographicSize / GetComponent<Camera>().pixelHeight * 2f));

                // store the position
                oldTouchPositions[0] = newTouchPosition;
            }
        }
        else
        {
            // there are 2 touches
            // if the second touch is off, register the position
            if (oldTouchPositions[1] == null)
            {
                oldTouchPositions[0] = Input.GetTouch(0).position;
                oldTouchPositions[1] = Input.GetTouch(1).position;
                oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
                oldTouchDistance = oldTouchVector.magnitude;
            }
            else
            {
                Vector2 screen = new Vector2(GetComponent<Camera>().pixelWidth, GetComponent<Camera>().pixelHeight);

                Vector2[] newTouchPositions = {
					Input.GetTouch(0).position,
					Input.GetTouch(1).position
				};
                Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
                float newTouchDistance = newTouchVector.magnitude;
		
                // Moves the old touch midpoint to the screen centre, so zoom and rotation below
                // pivot there instead of on the camera centre.
                transform.position += transform.TransformDirection((Vector3)((oldTouchPositions[0] + oldTouchPositions[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y));
                // The cross product over the product of lengths is the sine of the angle between
                // the two finger vectors; clamping keeps Asin defined, and dividing by Deg2Rad
                // turns radians into degrees.
                transform.localRotation *= Quaternion.Euler(new Vector3(0, 0, Mathf.Asin(Mathf.Clamp((oldTouchVector.y * newTouchVector.x - oldTouchVector.x * newTouchVector.y) / oldTouchDistance / newTouchDistance, -1, 1)) / Mathf.Deg2Rad));
                // Spreading the fingers to twice the distance halves the orthographic size,
                // zooming in 2x.
                GetComponent<Camera>().orthographicSize *= oldTouchDistance / newTouchDistance;
                // Moves the new midpoint back from the centre under the changed size, so the point
                // under the fingers stays under them.
                transform.position -= transform.TransformDirection((Vector3)((newTouchPositions[0] + newTouchPositions[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y));
        
                oldTouchPositions[0] = newTouchPositions[0];
                oldTouchPositions[1] = newTouchPositions[1];
                oldTouchVector = newTouchVector;
                oldTouchDistance = newTouchDistance;
            }
        }
    }
}
