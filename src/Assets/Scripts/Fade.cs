/*
 * Slides a panel in from the left and out to the right. It starts one screen width left of its
 * placed position, and while state differs from lastState each physics step moves a fifth of the
 * way to the target. Within 1 unit the move settles and the panel snaps to startPos when shown, or
 * back to the left when hidden.
 */
using UnityEngine;

public class Fade : MonoBehaviour
{

    public bool state;
    Vector3 startPos;
    bool lastState;
    static int screenSize;

    // Use this for initialization
    void Start()
    {
        screenSize = Screen.width;
        startPos = transform.position;
        transform.position = startPos - Vector3.right * screenSize;
    }

    void FixedUpdate()
    {
        if (state && !lastState)
        {
            transform.position += (startPos - transform.position) / 5;
            if ((transform.position - startPos).magnitude < 1f)
            {
                lastState = state;
            }
        }
        if (!state && lastState)
        {
            transform.position += (startPos + (Vector3.right * screenSize) - transform.position) / 5;
            if (((startPos + (Vector3.right * screenSize)) - transform.position).magnitude < 1f)
            {
                lastState = state;
            }
        }
        if (state == lastState)
        {
            if (!state)
                transform.position = startPos - Vector3.right * screenSize;
            else
                transform.position = startPos;

        }
    }
}
