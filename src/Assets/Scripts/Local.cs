/*
 * A drop target that grows toward scale 2 in any physics step after over() was called, and shrinks
 * back otherwise. The flag is cleared every step, so over() must be called each step.
 */
using UnityEngine;

public class Local : MonoBehaviour
{
    public int i;
    Vector3 startScale;
    bool isOver;
    // Use this for initialization
    void Start()
    {
        startScale = transform.localScale;
    }

    void FixedUpdate()
    {
        if (isOver)
        {
            transform.localScale += (Vector3.one * 2 - transform.localScale) / 5;
        }
        else
        {
            transform.localScale += (startScale - transform.localScale) / 5;
        }
        isOver = false;
    }

    public void over()
    {
        isOver = true;
    }
}
